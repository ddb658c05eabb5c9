/*
 * Lets the user move the selected rover rows up or down by rank, and open web searches for their
 * search text, through pairs of WPF routed-command handlers: a can-execute check and an execute
 * method. Ranks are integers held by the entries of rovers, and rank 1 is the top. A move swaps a
 * selected item's rank with the entry one rank away, then refreshes both rows. Each web-search
 * command builds one address per selected row from stored strings and the row's Search text, and
 * opens it in the browser.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TorrentRover;


namespace Ui
{
    public partial class MainWindow5 : System.Windows.Window
    {
        private void MoveRoverUp(object sender, ExecutedRoutedEventArgs e)
        {
            // Copies the grid's selection into a typed collection that SortRoversByRank can order,
            // kept apart from the grid's live selection while ranks are rewritten.
            var selectedItems = new ObservableCollection<RoverData>();

            foreach (RoverData item in roversGrid.SelectedItems)
                selectedItems.Add(item);

            var sorted = SortRoversByRank(selectedItems, true);

            for (int i = 0; i < sorted.Count; i++)
            {
                // Rank 1 is already the top, so an item at rank 1 never moves.
                if (sorted[i].Rank > 1)
                {
                    // Compares against the previous selected item's current rank, after any swap
                    // it made, so an item does not swap with a selected neighbour that stayed put.
                    // For example, with ranks 1 and 2 selected and 1 first, rank 1 cannot move,
                    // and rank 2 sees its predecessor at 1, so neither moves.
                    if ((i == 0) || (sorted[i].Rank - 1 != sorted[i - 1].Rank))
                    {
                        // Swaps with the first entry holding the rank just above; the break ends
                        // the search after one swap. If no entry has that rank, nothing changes.
                        foreach (RoverData rover in rovers)
                        {
                            if (rover.Rank == sorted[i].Rank - 1)
                            {
                                rover.Rank = rover.Rank + 1;
                                sorted[i].Rank = sorted[i].Rank - 1;
                                RefreshRoverRow(rover);
                                RefreshRoverRow(sorted[i]);
                                break;
                            }
                        }
                    }
                }
            }
            e.Handled = true;
        }

        private void CanReorderRovers(object sender, CanExecuteRoutedEventArgs e)
        {
            // A null grid or an empty selection disables the command, and the execute handlers
            // read roversGrid.SelectedItems with no check of their own.
            if ((roversGrid != null) && (roversGrid.SelectedItems.Count >= 1))
            {
                // Starts above any real rank, so the loop leaves the lowest selected rank.
                int firstRankselected = rovers.Count + 1;
                foreach (RoverData item in roversGrid.SelectedItems)
                {
                    if (item.Rank < firstRankselected)
                        firstRankselected = item.Rank;
                }

                int selectedCount = roversGrid.SelectedItems.Count;
                // For example, with 5 rovers, selecting rank 5 gives 1 > 0 and disables the
                // command, while selecting rank 4 gives 1 <= 1 and enables it.
                if (selectedCount > rovers.Count - firstRankselected)
                    e.CanExecute = false;
                else
                    e.CanExecute = true;
            }
            else
                e.CanExecute = false;

            // Marking the event handled stops it routing further up the tree; every handler here
            // does this.
            e.Handled = true;
        }

        private void MoveRoverDown(object sender, ExecutedRoutedEventArgs e)
        {
            var selectedItems = new ObservableCollection<RoverData>();
            foreach (RoverData item in roversGrid.SelectedItems)
                selectedItems.Add(item);

            var sorted = SortRoversByRank(selectedItems, false);

            // Finds the bottom rank, skipping entries ranked int.MaxValue, so no item is moved
            // past the highest real rank.
            int lastRank = 0;
            foreach (RoverData rover in rovers)
            {
                if ((rover.Rank > lastRank) && (rover.Rank != int.MaxValue))
                    lastRank = rover.Rank;
            }

            for (int i = 0; i < sorted.Count; i++)
            {
                if (sorted[i].Rank < lastRank)
                {
                    // Mirrors the check in MoveRoverUp. For example, with lastRank 5 and ranks 5
                    // and 4 selected, 5 first, rank 5 cannot move and rank 4 sees 4 + 1 equal to
                    // its predecessor, so neither moves.
                    if ((i == 0) || (sorted[i].Rank + 1 != sorted[i - 1].Rank))
                    {
                        // Swaps with the first entry one rank below, then stops looking.
                        foreach (RoverData rover in rovers)
                        {
                            if (rover.Rank == sorted[i].Rank + 1)
                            {
                                rover.Rank = rover.Rank - 1;
                                sorted[i].Rank = sorted[i].Rank + 1;
                                RefreshRoverRow(rover);
                                RefreshRoverRow(sorted[i]);
                                break;
                            }
                        }
                    }
                }
            }
            e.Handled = true;
        }

        private void CanRunWebSearch1(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled whenever the grid exists and has at least one selected row; the other
            // web-search checks use the same rule.
            if ((roversGrid != null) && (roversGrid.SelectedItems.Count >= 1))
            {
                e.CanExecute = true;
            }
            else
                e.CanExecute = false;

            e.Handled = true;
        }

        private void RunWebSearch1(object sender, ExecutedRoutedEventArgs e)
        {
            // Opens one browser address per selected row, in selection order.
            foreach (RoverData data in roversGrid.SelectedItems)
            {
                // Searches with HowOften of Once, or all searches when the weekly-episodes setting is
                // off, get the plain page. The others get the episode-list form of the address.
                if ((data.HowOften == HowOftens.Once) || !TorrentRover.Properties.Settings.Default.ShowWeeklyTorrentsListOfEpisodes)
                    AppUtilities.OpenInBrowser(MainWindow4.LoadCachedString(881668439) + TitleTextExtensions.ReplaceText(data.Search, MainWindow4.LookupString(2046535837), MainWindow4.DecodeString(1267225815)));
                else
                    AppUtilities.OpenInBrowser(MainWindow4.LookupString(2046535836) + TitleTextExtensions.ReplaceText(data.Search, MainWindow4.DecodeString(1267225814), MainWindow4.LoadCachedString(881668436)) + MainWindow4.DecodeString(1267225813));
            }
            e.Handled = true;
        }

        private void CanRunWebSearch2(object sender, CanExecuteRoutedEventArgs e)
        {
            if ((roversGrid != null) && ((roversGrid.SelectedItems.Count >= 1)))
                e.CanExecute = true;
            else
                e.CanExecute = false;
               
            e.Handled = true;
        }

        private void RunWebSearch2(object sender, ExecutedRoutedEventArgs e)
        {
            foreach (RoverData data in roversGrid.SelectedItems)
            {
                // Uses the same Once or setting branch as RunWebSearch1, with its own prefix,
                // replacement pair and suffix strings.
                if ((data.HowOften == HowOftens.Once) || !TorrentRover.Properties.Settings.Default.ShowWeeklyTorrentsListOfEpisodes)
                    AppUtilities.OpenInBrowser(MainWindow4.LookupString(2046535839) + TitleTextExtensions.ReplaceText(data.Search, MainWindow4.DecodeString(1267225814), MainWindow4.LoadCachedString(881668436)));
                else
                    AppUtilities.OpenInBrowser(MainWindow4.DecodeString(1267225812) + TitleTextExtensions.ReplaceText(data.Search, MainWindow4.LoadCachedString(881668437), MainWindow4.LookupString(2046535858)) + MainWindow4.LoadCachedString(881668458));
            }

            e.Handled = true;
        }

        private void CanRunWebSearch3(object sender, CanExecuteRoutedEventArgs e)
        {
            if ((roversGrid != null) && ((roversGrid.SelectedItems.Count >= 1)))
                e.CanExecute = true;
            else
                e.CanExecute = false;
            
            e.Handled = true;
        }

        private void RunWebSearch3(object sender, ExecutedRoutedEventArgs e)
        {
            foreach (RoverData data in roversGrid.SelectedItems)
            {
                // Has no HowOften branch: every selected row gets the same plain form of the
                // address.
                AppUtilities.OpenInBrowser(MainWindow4.LookupString(2046535838) + TitleTextExtensions.ReplaceText(data.Search, MainWindow4.DecodeString(1267225814), MainWindow4.LoadCachedString(881668436)));
            }

            e.Handled = true;
        }

        private void CanRunWebSearch4(object sender, CanExecuteRoutedEventArgs e)
        {
            if ((roversGrid != null) && ((roversGrid.SelectedItems.Count >= 1)))
                e.CanExecute = true;
            else
                e.CanExecute = false;

            e.Handled = true;
        }

        private void RunWebSearch4(object sender, ExecutedRoutedEventArgs e)
        {
            foreach (RoverData data in roversGrid.SelectedItems)
            {
                // Like RunWebSearch3, builds a single plain address per row, from a different
                // prefix and replacement pair.
                AppUtilities.OpenInBrowser(MainWindow4.DecodeString(1267225811) + TitleTextExtensions.ReplaceText(data.Search, MainWindow4.LoadCachedString(881668437), MainWindow4.LookupString(2046535858)));
            }

            e.Handled = true;
        }
    }
   
}
