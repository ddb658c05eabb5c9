/*
 * Restores the saved sort order of the rovers and torrents grids from application settings. Each
 * setting holds comma-separated pairs of a property name and a ListSortDirection name. The apply
 * methods turn each pair into a SortDescription on the grid's default collection view and refresh
 * the view. They then set header arrows on the columns whose header text matches the mapped key:
 * the torrents grid maps keys with MapSortKeyToProperty, and the rovers grid uses ToColumnKey.
 * When a setting is empty, the view's sorts and every column's arrow are cleared instead.
 */
namespace Ui
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Threading;
    using System.Windows.Shell;
    using TorrentRover;
    using TorrentRover.Properties;
    using TorrentRover.Services;

    public partial class MainWindow5 : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        /// <summary>
        /// Maps a saved sort key to the matching column header
        /// </summary>
        /// <param name="sortKey">Saved sort key</param>
        /// <returns>Column header text</returns>
        public string MapSortKeyToProperty(string sortKey)
        {
            // Each saved key is compared with ordinal string equality against a looked-up key in
            // turn, and the first match returns its header text.
            if (sortKey == MainWindow4.LookupString(2046535767))
            {
                return MainWindow4.DecodeString(1267225615);
            }

            if (sortKey == MainWindow4.LookupString(2046535805))
            {
                return MainWindow4.DecodeString(1267225605);
            }

            if (sortKey == MainWindow4.LookupString(2046535766))
            {
                return MainWindow4.DecodeString(1267225604);
            }

            if (sortKey == MainWindow4.LookupString(2046535769))
            {
                return MainWindow4.DecodeString(1267225603);
            }

            if (sortKey == MainWindow4.LookupString(2046535800))
            {
                return MainWindow4.DecodeString(1267225632);
            }

            if (sortKey == MainWindow4.LookupString(2046535801))
            {
                return MainWindow4.DecodeString(1267225602);
            }

            if (sortKey == MainWindow4.LookupString(2046535768))
            {
                return MainWindow4.DecodeString(1267225601);
            }

            // This key returns the same header text as the previous one, so a saved sort on either
            // key marks the same column.
            if (sortKey == MainWindow4.LookupString(2046535771))
            {
                return MainWindow4.DecodeString(1267225601);
            }

            if (sortKey == MainWindow4.LookupString(2046535802))
            {
                return MainWindow4.DecodeString(1267225600);
            }

            if (sortKey == MainWindow4.LookupString(2046535770))
            {
                return MainWindow4.DecodeString(1267225631);
            }

            if (sortKey == MainWindow4.LoadCachedString(881668483))
            {
                return MainWindow4.DecodeString(1267225630);
            }

            if (sortKey == MainWindow4.DecodeString(1267225625))
            {
                return MainWindow4.DecodeString(1267225622);
            }

            if (sortKey == MainWindow4.LookupString(2046535773))
            {
                return MainWindow4.DecodeString(1267225621);
            }

            if (sortKey == MainWindow4.LoadCachedString(881668526))
            {
                return MainWindow4.DecodeString(1267225629);
            }

            // A key with no match throws. ApplyTorrentSortSettings calls this for every saved
            // pair, so an unknown key stops that restore after the view has already been
            // re-sorted.
            throw new System.Exception(MainWindow4.DecodeString(1267225623));
        }

        /// <summary>
        /// Resorts the rovers grid
        /// </summary>
        public void ApplyRoverSortSettings()
        {
            // The restore runs only when the rovers data exists and a saved sort string is
            // present; otherwise control falls through to the clearing path below.
            if (rovers != null && !string.IsNullOrEmpty(TorrentRover.Properties.Settings.Default.lvRSorts))
            {
                // Entries alternate property name and direction, so
                // "Name,Ascending,Size,Descending" splits into four items and yields two sort
                // descriptions, with Name as the primary key. An odd count makes sorts[i + 1] read
                // past the array and throw IndexOutOfRangeException.
                string[] sorts = TorrentRover.Properties.Settings.Default.lvRSorts.Split(',');
                System.ComponentModel.ICollectionView view = System.Windows.Data.CollectionViewSource.GetDefaultView(roversGrid.ItemsSource);
                // Clearing first keeps earlier sorts from stacking under the restored ones.
                view.SortDescriptions.Clear();
                for (int i = 0; i < sorts.Length; i += 2)
                {
                    // Enum.Parse throws ArgumentException if the direction text is not a
                    // ListSortDirection name.
                    view.SortDescriptions.Add(new System.ComponentModel.SortDescription(sorts[i], (System.ComponentModel.ListSortDirection)System.Enum.Parse(typeof(System.ComponentModel.ListSortDirection), sorts[i + 1])));
                }

                view.Refresh();
                // A column's SortDirection only draws the header arrow and does not sort. Every
                // arrow is reset before the saved ones are set, so columns no longer sorted lose
                // their arrow.
                foreach (System.Windows.Controls.DataGridColumn column in roversGrid.Columns)
                {
                    column.SortDirection = default(System.Nullable<System.ComponentModel.ListSortDirection>);
                }

                for (int i = 0; i < sorts.Length; i += 2)
                {
                    foreach (System.Windows.Controls.DataGridColumn column in roversGrid.Columns)
                    {
                        // The header is cast to string, so this expects text headers. ToColumnKey
                        // supplies the text compared here for each saved key.
                        if (((string)column.Header).Equals(ToColumnKey(sorts[i])))
                        {
                            column.SortDirection = new System.Nullable<System.ComponentModel.ListSortDirection>((System.ComponentModel.ListSortDirection)System.Enum.Parse(typeof(System.ComponentModel.ListSortDirection), sorts[i + 1]));
                        }
                    }
                }

                return;
            }

            if (rovers == null)
            {
                return;
            }

            // With rovers present but no saved sort, the view returns to its unsorted order and
            // all arrows are removed.
            System.ComponentModel.ICollectionView defaultView = System.Windows.Data.CollectionViewSource.GetDefaultView(roversGrid.ItemsSource);
            defaultView.SortDescriptions.Clear();
            defaultView.Refresh();
            foreach (System.Windows.Controls.DataGridColumn column in roversGrid.Columns)
            {
                column.SortDirection = default(System.Nullable<System.ComponentModel.ListSortDirection>);
            }
        }

        /// <summary>
        /// Resorts the torrents grid
        /// </summary>
        public void ApplyTorrentSortSettings()
        {
            // The torrents grid is re-sorted only when its source is an ObservableCollection of
            // TorrentData and a saved sort string exists.
            if (torrentGrid.ItemsSource is System.Collections.ObjectModel.ObservableCollection<TorrentRover.TorrentData> && !string.IsNullOrEmpty(TorrentRover.Properties.Settings.Default.lvTSorts))
            {
                string[] sorts = TorrentRover.Properties.Settings.Default.lvTSorts.Split(',');
                System.ComponentModel.ICollectionView view = System.Windows.Data.CollectionViewSource.GetDefaultView(torrentGrid.ItemsSource);
                // As with the rovers grid, prior sorts are dropped so the restored pairs alone set
                // the order, in saved priority.
                view.SortDescriptions.Clear();
                for (int i = 0; i < sorts.Length; i += 2)
                {
                    view.SortDescriptions.Add(new System.ComponentModel.SortDescription(sorts[i], (System.ComponentModel.ListSortDirection)System.Enum.Parse(typeof(System.ComponentModel.ListSortDirection), sorts[i + 1])));
                }

                view.Refresh();
                foreach (System.Windows.Controls.DataGridColumn column in torrentGrid.Columns)
                {
                    column.SortDirection = default(System.Nullable<System.ComponentModel.ListSortDirection>);
                }

                for (int i = 0; i < sorts.Length; i += 2)
                {
                    foreach (System.Windows.Controls.DataGridColumn column in torrentGrid.Columns)
                    {
                        // If no header matches the mapped text, the view stays sorted by that
                        // property but no column shows an arrow for it.
                        if (((string)column.Header).Equals(MapSortKeyToProperty(sorts[i])))
                        {
                            column.SortDirection = new System.Nullable<System.ComponentModel.ListSortDirection>((System.ComponentModel.ListSortDirection)System.Enum.Parse(typeof(System.ComponentModel.ListSortDirection), sorts[i + 1]));
                        }
                    }
                }

                return;
            }

            if (torrentGrid == null)
            {
                return;
            }

            // This path clears sorting only for a bound torrent collection, leaving any other
            // source untouched.
            if (!(torrentGrid.ItemsSource is System.Collections.ObjectModel.ObservableCollection<TorrentRover.TorrentData>))
            {
                return;
            }

            // With a torrent collection bound but no saved sort, sorting and arrows are cleared in
            // the same way as the rovers fallback.
            System.ComponentModel.ICollectionView defaultView = System.Windows.Data.CollectionViewSource.GetDefaultView(torrentGrid.ItemsSource);
            defaultView.SortDescriptions.Clear();
            defaultView.Refresh();
            foreach (System.Windows.Controls.DataGridColumn column in torrentGrid.Columns)
            {
                column.SortDirection = default(System.Nullable<System.ComponentModel.ListSortDirection>);
            }
        }
    }
}
