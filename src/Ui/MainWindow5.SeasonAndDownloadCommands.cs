/*
 * Routed-command handlers for the main window that add or select season and episode searches in
 * the selected rover's list, and that start downloads of selected torrents. The insert handlers
 * use searchComboBox.SelectedIndex directly as an index into the RoverSearches of the RoverData
 * selected in roversGrid, so the combo's items must stay in the same order as that list. Each
 * newly inserted search starts at the given season and episode, is run at once through
 * AppUtilities.RunRoverSearch, and is followed by UpdateEpisodeComboState. The CanExecute handlers
 * enable commands from the grid and combo selections and the rover's HowOften.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Collections.ObjectModel;
using TorrentRover;
using TorrentRover.Services;

namespace Ui {
    /// <summary>
    /// The primary window for the application.
    /// </summary>
    public partial class MainWindow5 : Window {

        #region Event signatures.
        /// <summary>
        /// If the selected search shares the first item's season, a search for the season before
        /// it, episode 1, is put at the front and run. For example, with seasons [3,3,4] and season
        /// 3 selected, season 2 episode 1 is inserted at index 0. Otherwise, for seasons above 1,
        /// the selection walks back to the last entry of an earlier season.
        /// </summary>
        private void InsertPreviousSeason(object sender, ExecutedRoutedEventArgs e) {
            if ((this.searchComboBox.SelectedItem as RoverSearch).Season == (this.searchComboBox.Items[0] as RoverSearch).Season) {
                (this.roversGrid.SelectedItem as RoverData).RoverSearches.Insert(0, new RoverSearch { ignoreTorrents_CollectionChanged = false, Season = (this.searchComboBox.SelectedItem as RoverSearch).Season - 1, Episode = 1 });
                this.searchComboBox.SelectedIndex = 0;
                AppUtilities.RunRoverSearch(this.searchComboBox.SelectedItem as RoverSearch);
            } else if ((this.searchComboBox.SelectedItem as RoverSearch).Season != 1) {
                int originalSeason = (this.searchComboBox.SelectedItem as RoverSearch).Season;
                // This loop stops because the first branch already handled the case where the
                // first item shares the original season, so some earlier item has another season.
                while ((this.searchComboBox.SelectedItem as RoverSearch).Season == originalSeason) {
                    this.searchComboBox.SelectedIndex = this.searchComboBox.SelectedIndex - 1;
                }

                // With entries [S1E1, S3E1, S3E2] and S3E2 selected, the walk stops on S1E1 at
                // index 0. Since 3-1 is not 1, S2E1 is inserted at index 1, then selected and run.
                // If the earlier season were already season 2, the selection would simply stay on
                // its last entry.
                if (originalSeason - 1 != (this.searchComboBox.SelectedItem as RoverSearch).Season) {
                    (this.roversGrid.SelectedItem as RoverData).RoverSearches.Insert(this.searchComboBox.SelectedIndex + 1, new RoverSearch() { ignoreTorrents_CollectionChanged = false, Season = originalSeason - 1, Episode = 1 });
                    this.searchComboBox.SelectedIndex = this.searchComboBox.SelectedIndex + 1;
                    AppUtilities.RunRoverSearch(this.searchComboBox.SelectedItem as RoverSearch);
                }
            }

            this.UpdateEpisodeComboState();
            e.Handled = true;
        }

        private void CanInsertPreviousEpisode(object sender, CanExecuteRoutedEventArgs e) {
            // Disabled when the rover's HowOften is Once, or when the first entry is episode 0 or
            // 1.
            if (this.searchComboBox == null || this.searchComboBox.SelectedItem == null || this.roversGrid == null || this.roversGrid.SelectedItem == null || (this.roversGrid.SelectedItem as RoverData).HowOften == HowOftens.Once || (this.searchComboBox.SelectedIndex == 0 && (this.searchComboBox.SelectedItem as RoverSearch).Episode < 2)) {
                e.CanExecute = false;
            } else {
                e.CanExecute = true;
            }
            e.Handled = true;
        }

        private void InsertPreviousEpisode(object sender, ExecutedRoutedEventArgs e) {
            // A previous episode is inserted only when the selected one is above 1 and either it
            // sits first or the entry before it is not episode-1. Only episodes are compared, not
            // seasons. For example, with [S1E3, S1E5] and S1E5 selected, 5-1 is not 3, so S1E4 is
            // inserted at index 1.
            if ((this.searchComboBox.SelectedItem as RoverSearch).Episode > 1 && (this.searchComboBox.SelectedIndex == 0 || (this.roversGrid.SelectedItem as RoverData).RoverSearches[this.searchComboBox.SelectedIndex].Episode - 1 != (this.roversGrid.SelectedItem as RoverData).RoverSearches[this.searchComboBox.SelectedIndex - 1].Episode)) {
                (this.roversGrid.SelectedItem as RoverData).RoverSearches.Insert(this.searchComboBox.SelectedIndex, new RoverSearch() { ignoreTorrents_CollectionChanged = false, Season = (this.searchComboBox.SelectedItem as RoverSearch).Season, Episode = (this.searchComboBox.SelectedItem as RoverSearch).Episode - 1 });
                // After the insert, the selection moves back one place and the search for the item
                // it lands on is run.
                this.searchComboBox.SelectedIndex = this.searchComboBox.SelectedIndex - 1;
                AppUtilities.RunRoverSearch(this.searchComboBox.SelectedItem as RoverSearch);
            } else if (this.searchComboBox.SelectedIndex > 0) {
                // When the previous episode already exists, the selection just steps onto it.
                this.searchComboBox.SelectedIndex = this.searchComboBox.SelectedIndex - 1;
            }

            this.UpdateEpisodeComboState();
            e.Handled = true;
        }

        /// <summary>
        /// Unlike the previous-episode check, this one puts no limit on the selected entry's
        /// position or episode number.
        /// </summary>
        private void CanInsertNextEpisode(object sender, CanExecuteRoutedEventArgs e) {
            if (this.searchComboBox == null || this.searchComboBox.SelectedItem == null || this.roversGrid == null || this.roversGrid.SelectedItem == null || (this.roversGrid.SelectedItem as RoverData).HowOften == HowOftens.Once) {
                e.CanExecute = false;
            } else {
                e.CanExecute = true;
            }
            e.Handled = true;
        }

        private void InsertNextEpisode(object sender, ExecutedRoutedEventArgs e) {
            // The next-episode case is left entirely to AddOrSelectEpisode.
            this.AddOrSelectEpisode(this.searchComboBox.SelectedItem as RoverSearch);
            e.Handled = true;
        }

        private void CanInsertNextSeason(object sender, CanExecuteRoutedEventArgs e) {
            if (this.searchComboBox == null || this.searchComboBox.SelectedItem == null || this.roversGrid == null || this.roversGrid.SelectedItem == null || (this.roversGrid.SelectedItem as RoverData).HowOften == HowOftens.Once) {
                e.CanExecute = false;
            } else {
                e.CanExecute = true;
            }
            e.Handled = true;
        }

        private void InsertNextSeason(object sender, ExecutedRoutedEventArgs e) {
            RoverSearch search = this.searchComboBox.SelectedItem as RoverSearch;

            // The selected search counts as being in the newest season when its season matches the
            // combo's last item. In that case season+1 episode 1 is appended and the parent's
            // LastRoverSearch is run.
            if (search.Season == (this.searchComboBox.Items[this.searchComboBox.Items.Count - 1] as RoverSearch).Season) {
                search.Parent.RoverSearches.Add(new RoverSearch { ignoreTorrents_CollectionChanged = false, Season = search.Season + 1, Episode = 1 });
                // The selection moves to the new last item only if it still refers to the original
                // search after the collection changed.
                if (this.searchComboBox.SelectedItem != null && this.searchComboBox.SelectedItem == search) {
                    this.searchComboBox.SelectedIndex = this.searchComboBox.Items.Count - 1;
                }
                AppUtilities.RunRoverSearch(search.Parent.LastRoverSearch);
            } else {
                int season = (this.searchComboBox.SelectedItem as RoverSearch).Season, foundIndex = search.Parent.GetRoverSearchIndex(search);
                // This scans forward past every entry of the selected season. It stays in range
                // because this branch means a later season exists further down the list.
                for (; search.Parent.RoverSearches[foundIndex].Season == season; ++foundIndex) {
                }

                // For example, with [S1E1, S1E2, S3E1] and S1E1 selected, foundIndex ends at 2.
                // Since season 3 is not 2, S2E1 is inserted at index 2, and the selection moves
                // there if it is still on the original search.
                if (search.Parent.RoverSearches[foundIndex].Season != season + 1) {
                    search.Parent.RoverSearches.Insert(foundIndex, new RoverSearch { ignoreTorrents_CollectionChanged = false, Season = season + 1, Episode = 1 });
                    if (this.searchComboBox.SelectedItem != null && this.searchComboBox.SelectedItem == search) {
                        this.searchComboBox.SelectedItem = search.Parent.RoverSearches[foundIndex];
                    }
                    AppUtilities.RunRoverSearch(search.Parent.RoverSearches[foundIndex]);
                } else {
                    // The next season already exists, so its first entry is selected instead.
                    this.searchComboBox.SelectedIndex = foundIndex;
                }
            }

            this.UpdateEpisodeComboState();
            e.Handled = true;
        }

        private void CanDownloadTorrents(object sender, CanExecuteRoutedEventArgs e) {
            // The command is enabled only when at least one selected torrent is not already
            // downloading.
            if (this.torrentGrid == null || this.torrentGrid.SelectedItems.Count < 1) {
                e.CanExecute = false;
            } else {
                bool hasIdleTorrent = false;
                foreach (TorrentData torrent in this.torrentGrid.SelectedItems) {
                    if (!torrent.IsDownloading) {
                        hasIdleTorrent = true;
                        break;
                    }
                }
                e.CanExecute = hasIdleTorrent;
            }
            e.Handled = true;
        }

        private void DownloadTorrents(object sender, ExecutedRoutedEventArgs e) {
            RoverSearch roverSearch = this.searchComboBox.SelectedItem as RoverSearch;
            ObservableCollection<TorrentData> toDownload = new ObservableCollection<TorrentData>();
            // Only the selected torrents that are not already downloading are gathered.
            for (int i = 0; i < this.torrentGrid.SelectedItems.Count; ++i) {
                if ((this.torrentGrid.SelectedItems[i] as TorrentData).IsDownloading)
                    continue;
                toDownload.Add(this.torrentGrid.SelectedItems[i] as TorrentData);
            }

            for (int i = 0; i < toDownload.Count; ++i) {
                // The last torrent goes through BeginDownload with true, and every earlier one
                // through StartDownload. With three idle torrents, that means two StartDownload
                // calls and then one BeginDownload.
                if (i + 1 == toDownload.Count) {
                    AppUtilities.BeginDownload(toDownload[i], true);
                } else {
                    AppUtilities.StartDownload(toDownload[i]);
                }
            }

            // The Stopped status is set only for rovers whose HowOften is Once.
            if (roverSearch.Parent.HowOften == HowOftens.Once)
                roverSearch.Parent.Status = Statuses.Stopped;

            e.Handled = true;
        }

        private void CanDeleteTorrents(object sender, CanExecuteRoutedEventArgs e) {
            // Deleting needs only a non-empty selection, whatever each torrent's download state.
            if (this.torrentGrid == null || this.torrentGrid.SelectedItems.Count < 1) {
                e.CanExecute = false;
            } else {
                e.CanExecute = true;
            }
            e.Handled = true;
        }
        #endregion
    }
}
