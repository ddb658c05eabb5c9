/*
 * Runs the main window's startup when it has loaded. It restores saved settings into the window:
 * the rover list, the grid column widths and order, toolbar button sizes, the window state and the
 * search options. It also binds keyboard gestures to the window's resource commands and attaches
 * the handlers for edits, collection changes and a refresh timer. Last, it starts the server and
 * regex loading, which call back into one StateSetter object.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using TorrentRover;
using TorrentRover.Properties;
using DataGridColumn = System.Windows.Controls.DataGridColumn;
using DataGridLength = System.Windows.Controls.DataGridLength;

namespace Ui
{
    public partial class MainWindow5 : Window, IComponentConnector, IStyleConnector
    {
        /// <summary>
        /// Most steps read Settings.Default, so the settings are reloaded before any of them. The
        /// handler throws in two cases: when the current path matches the startup check, and when a
        /// grid column's header is missing from its width map. Either throw stops loading part-way
        /// through.
        /// </summary>
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            // SetServer and LoadRegexes get callbacks bound to this one object, so the two share
            // its flags and its owner window.
            StateSetter state = new StateSetter();
            state.owner = this;
            AppUtilities.LogTimestamp(MainWindow4.DecodeString(1267225620));
            Title = AppUtilities.GetProductName();
            // Reload rereads the stored settings and drops any value changed in memory but not
            // saved, so the checks below see persisted values.
            Settings.Default.Reload();
            if (Settings.Default.ShowGettingStarted)
            {
                GettingStartedGrid.Visibility = Visibility.Visible;
            }
            AppUtilities.RefreshJumpList();
            AppUtilities.LogTimestamp(MainWindow4.DecodeString(1267225619));
            // If the current path matches this check, startup ends here with an exception, before
            // any rovers load.
            if (IntTextConverter.MatchText(MainApplication.GetCurrentTrfPath(), MainWindow4.DecodeString(1267225618), 836, 872))
            {
                throw new Exception(MainWindow4.DecodeString(1267225617));
            }
            // The path is fetched again on the next line rather than reused from the check above,
            // so LoadRovers sees any default this call sets.
            EnsureDefaultTrfPath();
            LoadRovers(MainApplication.GetCurrentTrfPath(), true);
            AppUtilities.LogTimestamp(MainWindow4.LoadCachedString(881668527));
            // SaveActivationState runs each time the application is activated, not only once.
            Application.Current.Activated += new EventHandler(SaveActivationState);

            roverCategoryColumn.ItemsSource = AppUtilities.CategoryNames;
            // The action column offers every value of the Actions enum, in the order
            // Enum.GetValues returns them.
            roverActionColumn.ItemsSource = Enum.GetValues(typeof(Actions));
            roversGrid.CellEditEnding += OnRoverCellEditEnding;

            // Looks up a RoutedUICommand in the window's Resources by key and adds one more input
            // gesture to it. A key that is missing, or whose resource is not a RoutedUICommand,
            // makes the as-cast give null, and the call then throws.
            Action<string, KeyGesture> addGesture = (key, gesture) => (Resources[key] as RoutedUICommand).InputGestures.Add(gesture);
            addGesture(MainWindow4.LoadCachedString(881668524), new KeyGesture(Key.O, ModifierKeys.Control));
            addGesture(MainWindow4.DecodeString(1267225616), new KeyGesture(Key.M, ModifierKeys.Control));
            addGesture(MainWindow4.LookupString(2046535772), new KeyGesture(Key.S, ModifierKeys.Control));
            addGesture(MainWindow4.LoadCachedString(881668525), new KeyGesture(Key.F4, ModifierKeys.Alt));
            addGesture(MainWindow4.DecodeString(1267225839), new KeyGesture(Key.N, ModifierKeys.Control));
            addGesture(MainWindow4.LookupString(2046535775), new KeyGesture(Key.E, ModifierKeys.Control));
            addGesture(MainWindow4.LoadCachedString(881668514), new KeyGesture(Key.D, ModifierKeys.Control));
            addGesture(MainWindow4.DecodeString(1267225838), new KeyGesture(Key.Q, ModifierKeys.Control));
            addGesture(MainWindow4.LookupString(2046535774), new KeyGesture(Key.H, ModifierKeys.Control));
            addGesture(MainWindow4.LoadCachedString(881668515), new KeyGesture(Key.W, ModifierKeys.Control));
            addGesture(MainWindow4.DecodeString(1267225837), new KeyGesture(Key.I, ModifierKeys.Control));
            addGesture(MainWindow4.LookupString(2046535745), new KeyGesture(Key.L, ModifierKeys.Control));
            addGesture(MainWindow4.LoadCachedString(881668512), new KeyGesture(Key.Y, ModifierKeys.Control));
            addGesture(MainWindow4.DecodeString(1267225836), new KeyGesture(Key.G, ModifierKeys.Control));
            addGesture(MainWindow4.LookupString(2046535744), new KeyGesture(Key.D, ModifierKeys.Alt));
            addGesture(MainWindow4.LoadCachedString(881668513), new KeyGesture(Key.R, ModifierKeys.Alt));
            addGesture(MainWindow4.DecodeString(1267225835), new KeyGesture(Key.G, ModifierKeys.Alt));
            addGesture(MainWindow4.LookupString(2046535747), new KeyGesture(Key.Home, ModifierKeys.Alt));
            addGesture(MainWindow4.LoadCachedString(881668518), new KeyGesture(Key.Left, ModifierKeys.Alt));
            addGesture(MainWindow4.DecodeString(1267225834), new KeyGesture(Key.Right, ModifierKeys.Alt));
            addGesture(MainWindow4.LookupString(2046535746), new KeyGesture(Key.End, ModifierKeys.Alt));
            addGesture(MainWindow4.LoadCachedString(881668519), new KeyGesture(Key.Down, ModifierKeys.Alt));
            addGesture(MainWindow4.DecodeString(1267225833), new KeyGesture(Key.U, ModifierKeys.Alt));
            addGesture(MainWindow4.LookupString(2046535749), new KeyGesture(Key.F, ModifierKeys.Alt));
            addGesture(MainWindow4.LoadCachedString(881668516), new KeyGesture(Key.C, ModifierKeys.Alt));
            addGesture(MainWindow4.DecodeString(1267225832), new KeyGesture(Key.F3));
            addGesture(MainWindow4.DecodeString(1267225831), new KeyGesture(Key.F4));
            addGesture(MainWindow4.DecodeString(1267225830), new KeyGesture(Key.F6));
            addGesture(MainWindow4.DecodeString(1267225829), new KeyGesture(Key.F7));
            addGesture(MainWindow4.DecodeString(1267225828), new KeyGesture(Key.F8));
            addGesture(MainWindow4.DecodeString(1267225827), new KeyGesture(Key.F9));
            // The keys passed here and on the next line are passed again below with OemPlus and
            // OemMinus. Each of those two commands therefore answers to both the keypad key and
            // the main-row key.
            addGesture(MainWindow4.DecodeString(1267225826), new KeyGesture(Key.Add, ModifierKeys.Control));
            addGesture(MainWindow4.LookupString(2046535748), new KeyGesture(Key.Subtract, ModifierKeys.Control));
            addGesture(MainWindow4.LoadCachedString(881668517), new KeyGesture(Key.OemPlus, ModifierKeys.Control | ModifierKeys.Shift));
            addGesture(MainWindow4.DecodeString(1267225826), new KeyGesture(Key.OemPlus, ModifierKeys.Control));
            addGesture(MainWindow4.LookupString(2046535748), new KeyGesture(Key.OemMinus, ModifierKeys.Control));

            EnsureDefaultDownloadDirectory();
            AppUtilities.LogTimestamp(MainWindow4.LoadCachedString(881668538));
            if (Settings.Default.Maximized)
            {
                WindowState = WindowState.Maximized;
            }
            AppUtilities.LogTimestamp(MainWindow4.LookupString(2046535751));
            roverListBox.SelectedIndex = Settings.Default.LabelSelectedIndex;
            AppUtilities.LogTimestamp(MainWindow4.LoadCachedString(881668539));
            // BeginInvoke only queues the sort on the dispatcher, so it runs after this handler
            // returns, once the grid has its items and columns.
            Application.Current.Dispatcher.BeginInvoke(new Action(ApplyRoverSortOnLoad), new object[0]);

            // lvRRank stands as the marker for whether rover widths were ever saved. When it is
            // NaN, all twelve saved widths are skipped and the columns keep their default widths.
            if (!double.IsNaN(Settings.Default.lvRRank))
            {
                Dictionary<string, double> roverWidths = new Dictionary<string, double>(12)
                {
                    { MainWindow4.LookupString(2046535786), Settings.Default.lvRRank },
                    { MainWindow4.LookupString(2046535789), Settings.Default.lvRSearch },
                    { MainWindow4.LookupString(2046535800), Settings.Default.lvRCategory },
                    { MainWindow4.LookupString(2046535788), Settings.Default.lvRHowOften },
                    { MainWindow4.LookupString(2046535791), Settings.Default.lvRStatus },
                    { MainWindow4.LookupString(2046535790), Settings.Default.lvRAction },
                    { MainWindow4.LookupString(2046535761), Settings.Default.lvRCalcLimit },
                    { MainWindow4.LookupString(2046535760), Settings.Default.lvRActionLimit },
                    { MainWindow4.LookupString(2046535763), Settings.Default.lvRReady },
                    { MainWindow4.LookupString(2046535762), Settings.Default.lvRAdded },
                    { MainWindow4.LoadCachedString(881668508), Settings.Default.lvRLastRan },
                    { MainWindow4.DecodeString(1267225649), Settings.Default.lvRNextRun }
                };
                // Every column in the grid must have a string header that is in the map. A null
                // header, or one the map lacks, throws and ends the rest of loading. A header that
                // is not a string fails at the cast instead.
                foreach (DataGridColumn column in roversGrid.Columns)
                {
                    string header = (string)column.Header;
                    double width;
                    if (header == null || !roverWidths.TryGetValue(header, out width))
                    {
                        throw new Exception(MainWindow4.LookupString(2046535750));
                    }
                    column.Width = new DataGridLength(width);
                }
            }
            // The saved order is the header names joined by '+'. Each name's position in that list
            // becomes its column's DisplayIndex. For example, "B+A" gives the column headed B
            // index 0 and the column headed A index 1. A name that matches no header is skipped,
            // and a column that is not named keeps its index.
            if (!string.IsNullOrEmpty(Settings.Default.lvRColumnOrder))
            {
                string[] roverOrder = Settings.Default.lvRColumnOrder.Split(new char[] { '+' });
                for (int i = 0; i < roverOrder.Length; i++)
                {
                    foreach (DataGridColumn column in roversGrid.Columns)
                    {
                        if ((string)column.Header == roverOrder[i])
                        {
                            column.DisplayIndex = i;
                        }
                    }
                }
            }
            // Queued like the rover sort, so it also runs after this handler has finished.
            Application.Current.Dispatcher.BeginInvoke(new Action(ApplyTorrentSortOnLoad), new object[0]);

            // The rover check applies to the torrent grid too: lvTRank gates all fourteen widths,
            // and any unmapped header throws.
            if (!double.IsNaN(Settings.Default.lvTRank))
            {
                Dictionary<string, double> torrentWidths = new Dictionary<string, double>(14)
                {
                    { MainWindow4.DecodeString(1267225825), Settings.Default.lvTSite },
                    { MainWindow4.DecodeString(1267225615), Settings.Default.lvTRank },
                    { MainWindow4.DecodeString(1267225605), Settings.Default.lvTTitle },
                    { MainWindow4.DecodeString(1267225604), Settings.Default.lvTIsBest },
                    { MainWindow4.DecodeString(1267225603), Settings.Default.lvTPoints },
                    { MainWindow4.DecodeString(1267225632), Settings.Default.lvTCategory },
                    { MainWindow4.DecodeString(1267225602), Settings.Default.lvTAge },
                    { MainWindow4.DecodeString(1267225601), Settings.Default.lvTSize },
                    { MainWindow4.DecodeString(1267225600), Settings.Default.lvTSeeders },
                    { MainWindow4.DecodeString(1267225631), Settings.Default.lvTLeechers },
                    { MainWindow4.LookupString(2046535753), Settings.Default.lvTRating },
                    { MainWindow4.LoadCachedString(881668536), Settings.Default.lvTComments },
                    { MainWindow4.DecodeString(1267225621), Settings.Default.lvTFiles },
                    { MainWindow4.LookupString(2046535752), Settings.Default.lvTSLRatio }
                };
                foreach (DataGridColumn column in torrentGrid.Columns)
                {
                    string header = (string)column.Header;
                    double width;
                    if (header == null || !torrentWidths.TryGetValue(header, out width))
                    {
                        throw new Exception(MainWindow4.DecodeString(1267225623));
                    }
                    column.Width = new DataGridLength(width);
                }
            }
            // Uses the same '+'-separated format and matching rule as the rover column order
            // above.
            if (!string.IsNullOrEmpty(Settings.Default.lvTColumnOrder))
            {
                string[] torrentOrder = Settings.Default.lvTColumnOrder.Split(new char[] { '+' });
                for (int i = 0; i < torrentOrder.Length; i++)
                {
                    foreach (DataGridColumn column in torrentGrid.Columns)
                    {
                        if ((string)column.Header == torrentOrder[i])
                        {
                            column.DisplayIndex = i;
                        }
                    }
                }
            }

            AppUtilities.LogTimestamp(MainWindow4.LoadCachedString(881668537));
            categoryBox.ItemsSource = AppUtilities.CategoryNames;
            categoryBox.SelectedItem = Settings.Default.QuickSearchLabel;
            // Only items that are Buttons are resized. Separators and other toolbar items keep
            // their size, and every button is given the same square size.
            foreach (ItemsControl toolBar in new ItemsControl[] { MainToolBar, SearchToolBar, TorrentToolBar })
            {
                for (int i = 0; i < toolBar.Items.Count; i++)
                {
                    Button button = toolBar.Items[i] as Button;
                    if (button != null)
                    {
                        button.Width = Settings.Default.ButtonSize;
                        button.Height = Settings.Default.ButtonSize;
                    }
                }
            }
            lastCheckText.Text = MainApplication.LastCheckTime.ToString();
            AppUtilities.LogTimestamp(MainWindow4.LookupString(2046535755));
            AppUtilities.RefreshCounters();
            AppUtilities.LogTimestamp(MainWindow4.LookupString(2046535754));
            // SelectRover is called only when a RoverData is already selected. With no selection,
            // or another item type, nothing is selected here.
            if (roversGrid.SelectedItem is RoverData)
            {
                AppUtilities.SelectRover((RoverData)roversGrid.SelectedItem);
            }
            // Only the first menu item whose header equals the saved setting is checked. The loop
            // stops there, so later duplicates stay unchecked.
            foreach (MenuItem item in googleSearchMenuItem.Items)
            {
                if ((string)item.Header == Settings.Default.GoogleSearchSetting)
                {
                    item.IsChecked = true;
                    break;
                }
            }
            // The handler is attached after LoadRovers has filled the collection, so loading at
            // startup does not trigger OnRoversChanged.
            rovers.CollectionChanged += OnRoversChanged;
            AppUtilities.LogTimestamp(MainWindow4.DecodeString(1267225824));
            // The handler is attached before Start, so no tick fires without RefreshStatusDisplay
            // attached.
            refreshTimer.Tick += new EventHandler(RefreshStatusDisplay);
            refreshTimer.Interval = 1000;
            refreshTimer.Start();
            // Focus goes to the getting-started panel only when the setting made it visible above.
            // Otherwise it goes to the search box.
            if (GettingStartedGrid.Visibility == Visibility.Visible)
            {
                GettingStartedGrid.Focus();
            }
            else
            {
                searchBox.Focus();
            }
            // Both flags are cleared before the callbacks are handed out, so ApplyFlag and
            // BeginLoad always start from false.
            state.hasStarted = false;
            state.isReady = false;
            AppUtilities.LogTimestamp(MainWindow4.LookupString(2046535757));
            // ApplyFlag and BeginLoad are passed in as callbacks that act on the shared state.
            SetServer(false, true, new PostSetServerVars(state.ApplyFlag));
            LoadRegexes(new PostSetIHRegexes(state.BeginLoad));
            // Saves after all the restoring and the start of loading, so any setting changed by
            // the steps above is persisted.
            Settings.Default.Save();
            AppUtilities.LogTimestamp(MainWindow4.LookupString(2046535756));
            AppUtilities.CheckElapsed(MainWindow4.LoadCachedString(881668542));
        }
    }
}
