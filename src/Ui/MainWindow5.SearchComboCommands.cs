/*
 * Command handlers for the main window's search controls, where each CanExecute handler enables a
 * command from the current selection in roversGrid and searchComboBox and the matching Execute
 * handler acts on that selection. The web search path starts in OnGoogleSearchClick, which keeps
 * one menu item checked and saves its header to settings. ExecuteGoogleSearch reads that checked
 * header, maps it through a shared, lazily built dictionary to a switch case, and opens one
 * browser page per selected row. The delete, run, fetch-more and previous-season handlers work on
 * the selected RoverSearch, either passing it to AppUtilities or removing it from the selected
 * rover's RoverSearches.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TorrentRover;

namespace Ui
{
    public partial class MainWindow5 : Window
    {
        /// <summary>
        /// The search is allowed only while the grid exists and at least one row is selected.
        /// </summary>
        private void CanExecuteGoogleSearch(object sender, CanExecuteRoutedEventArgs e)
        {
            if (roversGrid != null)
            {
                if (roversGrid.SelectedItems.Count < 1)
                    e.CanExecute = false;
                else
                    e.CanExecute = true;
            }
            else e.CanExecute = false;
            // Marking the event handled stops the CanExecute query from routing further up the
            // element tree, so no outer binding can override this result.
            e.Handled = true;
        }

        /// <summary>
        /// Runs once per selected row, so selecting three rovers opens three browser pages, each
        /// built from that rover's Search text.
        /// </summary>
        private void ExecuteGoogleSearch(object sender, ExecutedRoutedEventArgs e)
        {
            string searchString;
            foreach (RoverData rover in roversGrid.SelectedItems)
            {
                searchString = string.Empty;
               
                // The checked item is looked up again for every row and the first checked one
                // wins; every entry in the menu must be a MenuItem or the foreach cast throws.
                foreach (MenuItem mi in googleSearchMenuItem.Items)
                {
                    if (mi.IsChecked == true)
                    {
                        // The header must be a string; any other header type makes this cast
                        // throw.
                        searchString = (string)mi.Header;
                        break;
                    }
                }
                
                // Built on first use and then kept in a static field, so later calls and rows
                // reuse one table that maps each header text to a case index from 0 to 10.
                if (ShellHelpers.SearchSiteIndexes == null)
                {
                    ShellHelpers.SearchSiteIndexes = new Dictionary<string, int>(11)
                    {
                        { MainWindow4.LookupString(2046535809), 0 },
                        { MainWindow4.LookupString(2046535808), 1 },
                        { MainWindow4.LookupString(2046535811), 2 },
                        { MainWindow4.LookupString(2046535810), 3 },
                        { MainWindow4.LookupString(2046535813), 4 },
                        { MainWindow4.LookupString(2046535812), 5 },
                        { MainWindow4.LookupString(2046535815), 6 },
                        { MainWindow4.LookupString(2046535814), 7 },
                        { MainWindow4.LookupString(2046535817), 8 },
                        { MainWindow4.LookupString(2046535816), 9 },
                        { MainWindow4.LoadCachedString(881668459), 10 }
                    };
                }

                int searchIndex;
                // The null guard is needed because Dictionary.TryGetValue throws
                // ArgumentNullException for a null key.
                if (searchString == null || !ShellHelpers.SearchSiteIndexes.TryGetValue(searchString, out searchIndex))
                {
                    // A failed TryGetValue sets the out value to 0, which is a real case, so -1 is
                    // forced here to route misses to default.
                    searchIndex = -1;
                }
                
                // Each of the 11 checked-menu headers maps to its own URL prefix and
                // word-separator replacement; the index stored in SearchSiteIndexes must stay in step
                // with these case labels.
                switch (searchIndex)
                {
                    // Each case concatenates a prefix with rover.Search after replacing one text
                    // with another. The replacement pairs repeat in a three-step cycle: cases 0,
                    // 3, 6 and 9 share one pair, cases 1, 4, 7, 10 and the default share a second,
                    // and cases 2, 5 and 8 share a third. Only the prefix differs within each
                    // group.
                    case 0:
                        AppUtilities.OpenInBrowser(string.Concat(MainWindow4.LoadCachedString(881668456), TitleTextExtensions.ReplaceText(rover.Search, MainWindow4.LookupString(2046535837), MainWindow4.DecodeString(1267225815))));
                        break;
                    case 1:
                        AppUtilities.OpenInBrowser(string.Concat(MainWindow4.LookupString(2046535819), TitleTextExtensions.ReplaceText(rover.Search, MainWindow4.DecodeString(1267225814), MainWindow4.LoadCachedString(881668436))));
                        break;
                    case 2:
                        AppUtilities.OpenInBrowser(string.Concat(MainWindow4.DecodeString(1267225810), TitleTextExtensions.ReplaceText(rover.Search, MainWindow4.LoadCachedString(881668437), MainWindow4.LookupString(2046535858))));
                        break;
                    case 3:
                        AppUtilities.OpenInBrowser(string.Concat(MainWindow4.LoadCachedString(881668457), TitleTextExtensions.ReplaceText(rover.Search, MainWindow4.LookupString(2046535837), MainWindow4.DecodeString(1267225815))));
                        break;
                    case 4:
                        AppUtilities.OpenInBrowser(string.Concat(MainWindow4.LookupString(2046535818), TitleTextExtensions.ReplaceText(rover.Search, MainWindow4.DecodeString(1267225814), MainWindow4.LoadCachedString(881668436))));
                        break;
                    case 5:
                        AppUtilities.OpenInBrowser(string.Concat(MainWindow4.DecodeString(1267225809), TitleTextExtensions.ReplaceText(rover.Search, MainWindow4.LoadCachedString(881668437), MainWindow4.LookupString(2046535858))));
                        break;
                    case 6:
                        AppUtilities.OpenInBrowser(string.Concat(MainWindow4.LoadCachedString(881668462), TitleTextExtensions.ReplaceText(rover.Search, MainWindow4.LookupString(2046535837), MainWindow4.DecodeString(1267225815))));
                        break;
                    case 7:
                        AppUtilities.OpenInBrowser(string.Concat(MainWindow4.LookupString(2046535821), TitleTextExtensions.ReplaceText(rover.Search, MainWindow4.DecodeString(1267225814), MainWindow4.LoadCachedString(881668436))));
                        break;
                    case 8:
                        AppUtilities.OpenInBrowser(string.Concat(MainWindow4.DecodeString(1267225808), TitleTextExtensions.ReplaceText(rover.Search, MainWindow4.LoadCachedString(881668437), MainWindow4.LookupString(2046535858))));
                        break;
                    case 9:
                        AppUtilities.OpenInBrowser(string.Concat(MainWindow4.LoadCachedString(881668463), TitleTextExtensions.ReplaceText(rover.Search, MainWindow4.LookupString(2046535837), MainWindow4.DecodeString(1267225815))));
                        break;
                    case 10:
                        AppUtilities.OpenInBrowser(string.Concat(MainWindow4.LookupString(2046535820), TitleTextExtensions.ReplaceText(rover.Search, MainWindow4.DecodeString(1267225814), MainWindow4.LoadCachedString(881668436))));
                        break;
                    // Reached when no menu item is checked, a header is not in SearchSiteIndexes, or the
                    // header is null; a report is sent and a fallback URL is still opened, so the
                    // command always launches something.
                    default:
                        AppUtilities.SendCrashReport(null, MainWindow4.LookupString(2046535823), false, null);
                        AppUtilities.OpenInBrowser(string.Concat(MainWindow4.LookupString(2046535822), TitleTextExtensions.ReplaceText(rover.Search, MainWindow4.DecodeString(1267225814), MainWindow4.LoadCachedString(881668436))));
                        break;
                }
            }
            e.Handled = true;
        }
        
        private void OnGoogleSearchClick(object sender, RoutedEventArgs e)
        {
            // The handler must be attached only to a MenuItem whose Parent is also a MenuItem;
            // otherwise the as casts give null and the loop below throws.
            MenuItem menuItem = sender as MenuItem;

            // Unchecks every sibling first so the menu acts as a single-choice group; the header
            // text saved here is what ExecuteGoogleSearch later matches against.
            foreach (MenuItem item in (menuItem.Parent as MenuItem).Items)
            {
                item.IsChecked = false;
            }
            menuItem.IsChecked = true;
            // Settings.Save writes the choice to the user's settings, so the checked search site
            // survives a restart.
            TorrentRover.Properties.Settings.Default.GoogleSearchSetting = (string)menuItem.Header;
            TorrentRover.Properties.Settings.Default.Save();
        }

        private void CanExecuteDeleteSearch(object sender, CanExecuteRoutedEventArgs e)
        {
            // A null SelectedItem means nothing is chosen, and SelectedIndex 0 is excluded as
            // well, so the first combo entry can never be deleted.
            if (searchComboBox != null && searchComboBox.SelectedItem != null && searchComboBox.SelectedIndex != 0)
            {
                e.CanExecute = true;
            }
            else e.CanExecute = false;
            e.Handled = true;
        }

        private void ExecuteDeleteSearch(object sender, ExecutedRoutedEventArgs e)
        {
            // The confirmation dialog appears only when this setting is on; otherwise deletion
            // goes ahead at once.
            if (TorrentRover.Properties.Settings.Default.ConfirmOnDeleteRoverSearch)
            {
                string searchText = (searchComboBox.SelectedItem as RoverSearch).Search;
                string messageText = string.Concat(MainWindow4.LoadCachedString(881668460), searchText);
                // Yes is the default button, and any other result, including closing the dialog,
                // cancels the delete and leaves the list unchanged.
                if (MessageBox.Show(messageText, MainWindow4.LookupString(2046535856), MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) != MessageBoxResult.Yes)
                {
                    // e is checked for null here and at the end, so the method can also be called
                    // directly with a null argument.
                    if (e != null)
                    {
                        e.Handled = true;
                    }
                    return;
                }
            }
            // This keeps the selection on a neighbouring entry. With five entries, deleting index
            // 4 (the last) selects index 3, while deleting index 2 keeps index 2, which now holds
            // the entry that used to be at index 3.
            int selRow = searchComboBox.SelectedIndex;
            if (selRow == searchComboBox.Items.Count - 1)
            {
                // Index 0 is never removed this way, which matches CanExecuteDeleteSearch treating
                // the first entry as not a real search.
                if (selRow > 0)
                {
                    // The search is logged before it is removed, while it is still the selected
                    // item.
                    AppUtilities.LogRoverSearch(searchComboBox.SelectedItem as RoverSearch, logType.delete, null);
                    ((RoverData)roversGrid.SelectedItem).RoverSearches.Remove(searchComboBox.SelectedItem as RoverSearch);
                    searchComboBox.SelectedIndex = selRow - 1;
                }
            }
            else
            {
                AppUtilities.LogRoverSearch(searchComboBox.SelectedItem as RoverSearch, logType.delete, null);
                ((RoverData)roversGrid.SelectedItem).RoverSearches.Remove(searchComboBox.SelectedItem as RoverSearch);
                // Setting the same index again selects the entry that moved up into the deleted
                // slot.
                searchComboBox.SelectedIndex = selRow;
            }
            if (e != null)
            {
                e.Handled = true;
            }        
        }

        private void CanExecuteRunSearch(object sender, CanExecuteRoutedEventArgs e)
        {
            // Unlike delete, the entry at index 0 may be run, so any selection enables the
            // command.
            if (searchComboBox != null)
            {
                if (searchComboBox.SelectedItem != null)
                {
                    e.CanExecute = true;
                }
                else e.CanExecute = false;
            }
            else e.CanExecute = false;
            e.Handled = true;        
        }

        private void ExecuteRunSearch(object sender, ExecutedRoutedEventArgs e)
        {
            // The handler relies on CanExecuteRunSearch having confirmed a selection and casts it
            // to RoverSearch without a further check.
            AppUtilities.StartRoverSearch(searchComboBox.SelectedItem as RoverSearch, true);
            e.Handled = true;
        }

        private void CanExecuteFetchMore(object sender, CanExecuteRoutedEventArgs e)
        {
            if (searchComboBox != null && searchComboBox.SelectedItem != null)
            {
                RoverSearch selectedSearch = searchComboBox.SelectedItem as RoverSearch;
                // The command is enabled only part way through a multi-page search. For example, 2
                // of 5 pages fetched enables it, while 0 of 5 or 5 of 5 disables it. If the
                // selected item is not a RoverSearch, the as cast gives null and this line throws.
                if (selectedSearch.PagesFetched != 0 && selectedSearch.PagesFetched < selectedSearch.PagesTotal)
                {
                    e.CanExecute = true;
                }
                else e.CanExecute = false;
            }
            else e.CanExecute = false;
            e.Handled = true;
        }

        private void ExecuteFetchNextPages(object sender, ExecutedRoutedEventArgs e)
        {
            // The command system calls CanExecuteFetchMore first, so the selected search here has
            // fetched at least one page and fewer than PagesTotal.
            AppUtilities.AdvanceSearchPage(searchComboBox.SelectedItem as RoverSearch);
            e.Handled = true;
        }

        private void CanExecutePreviousSeason(object sender, CanExecuteRoutedEventArgs e)
        {
            // The command needs both a selected search and a selected rover; a HowOften of Once or a
            // search with Season 1 disables it.
            if (searchComboBox != null && searchComboBox.SelectedItem != null
                && roversGrid != null && roversGrid.SelectedItem != null
                && (roversGrid.SelectedItem as RoverData).HowOften != HowOftens.Once
                && (searchComboBox.SelectedItem as RoverSearch).Season != 1)
            {
                // Both selections are dereferenced through as casts, so each selected item must be
                // of the expected type or the condition throws instead of returning false.
                e.CanExecute = true;
            }
            else e.CanExecute = false;
            e.Handled = true;
        }
    }
}
