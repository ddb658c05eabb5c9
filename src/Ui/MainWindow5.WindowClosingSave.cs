namespace Ui
{
    using System.Windows.Controls;
    using System.Windows.Shell;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Interop;
    using System.Windows.Markup;
    using TorrentRover;
    using TorrentRover.Properties;
    using TorrentRover.Services;

    public partial class MainWindow5 : Window, IComponentConnector, IStyleConnector
    {
        /// <summary>
        /// Runs as the Closing handler. It cancels the close to minimise to the tray, when the exit
        /// prompt is declined, or while rovers are still being saved or loaded. Otherwise it
        /// saves state, removes the tray icon and closes every other window.
        /// </summary>
        private void HandleWindowClosing(object sender, CancelEventArgs e)
        {
            // While closeImmediately is set the handler does nothing, so the close goes ahead with no
            // prompt and no settings saved.
            if (this.closeImmediately)
            {
                return;
            }
            // Closing to the tray applies only when IsExiting is false. Once a close has been
            // deferred below, IsExiting is set, so the next call skips this branch and goes on
            // to exit.
            if (!MainApplication.IsExiting && TorrentRover.Properties.Settings.Default.CloseToTray)
            {
                // The window sits in the tray, and the close is cancelled so
                // the window and its state stay alive.
                MainApplication.IsClosedToTray = true;
                this.WindowState = WindowState.Minimized;
                e.Cancel = true;
                return;
            }
            // The prompt is shown at most once. exitConfirmed is set just below after the user
            // agrees, so a close retried after a deferral does not ask again.
            if (TorrentRover.Properties.Settings.Default.ConfirmOnExit && !this.exitConfirmed && MessageBox.Show(MainWindow4.LoadCachedString(881668531), MainWindow4.LookupString(2046535856), MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) != MessageBoxResult.Yes)
            {
                // Clearing IsExiting after a "No" lets a later close go back to the tray when
                // CloseToTray is on.
                MainApplication.IsExiting = false;
                e.Cancel = true;
                return;
            }
            // Records that exit was confirmed, so the prompt is skipped on later calls to this
            // handler.
            this.exitConfirmed = true;
            // The close is cancelled while rovers are being saved or loaded.
            // IsExiting and hasPendingAction stay set, so the handler can run again once that
            // work ends without minimising or prompting.
            if (MainApplication.IsSavingRovers || MainApplication.IsLoadingRovers)
            {
                MainApplication.IsExiting = true;
                this.hasPendingAction = true;
                e.Cancel = true;
                return;
            }
            this.SaveRovers(true);
            AppUtilities.UpdateOpenTrfs(MainApplication.GetCurrentTrfPath());
            // The last file is remembered only when there are rovers, and cleared otherwise, so an
            // empty session is not reopened.
            TorrentRover.Properties.Settings.Default.LastTrfClosed = (rovers.Count > 0) ? MainApplication.GetCurrentTrfPath() : null;
            TorrentRover.Properties.Settings.Default.Maximized = this.WindowState == WindowState.Maximized;
            TorrentRover.Properties.Settings.Default.MainWidth = (int) CommentControl.GetActualSize(this, 199, 153);
            TorrentRover.Properties.Settings.Default.MainHeight = (int) CommentControl.GetActualSize(this, 212, 139);
            TorrentRover.Properties.Settings.Default.LabelSelectedIndex = roverListBox.SelectedIndex;
            TorrentRover.Properties.Settings.Default.QuickSearchLabel = categoryBox.Text;
            // The width of the first toolbar item is stored. This throws if that item is not a
            // Button or the toolbar is empty.
            TorrentRover.Properties.Settings.Default.ButtonSize = (MainToolBar.Items[0] as System.Windows.Controls.Button).Width;
            // The column headers act as keys. Renaming a header or adding a column without a case
            // here throws on every exit, before Save runs, so no settings are kept.
            foreach (DataGridColumn column in roversGrid.Columns)
            {
                switch ((string) column.Header)
                {
                    case "Site":
                        TorrentRover.Properties.Settings.Default.lvRRank = (int) FileData.GetColumnWidth(column, 505, 489);
                        break;

                    case "Rank":
                        TorrentRover.Properties.Settings.Default.lvRSearch = (int) FileData.GetColumnWidth(column, 492, 508);
                        break;

                    case "Title":
                        TorrentRover.Properties.Settings.Default.lvRCategory = (int) FileData.GetColumnWidth(column, 626, 610);
                        break;

                    case "Added":
                        TorrentRover.Properties.Settings.Default.lvRHowOften = (int) FileData.GetColumnWidth(column, 396, 412);
                        break;

                    case "Age":
                        TorrentRover.Properties.Settings.Default.lvRStatus = (int) FileData.GetColumnWidth(column, 244, 228);
                        break;

                    case "Size":
                        TorrentRover.Properties.Settings.Default.lvRAction = (int) FileData.GetColumnWidth(column, 312, 296);
                        break;

                    case "Seeders":
                        TorrentRover.Properties.Settings.Default.lvRCalcLimit = (int) FileData.GetColumnWidth(column, 113, 97);
                        break;

                    case "Leechers":
                        TorrentRover.Properties.Settings.Default.lvRActionLimit = (int) FileData.GetColumnWidth(column, 187, 171);
                        break;

                    case "Rating":
                        TorrentRover.Properties.Settings.Default.lvRReady = (int) FileData.GetColumnWidth(column, 208, 192);
                        break;

                    case "Comments":
                        TorrentRover.Properties.Settings.Default.lvRAdded = (int) FileData.GetColumnWidth(column, 963, 979);
                        break;

                    case "Files":
                        TorrentRover.Properties.Settings.Default.lvRLastRan = (int) FileData.GetColumnWidth(column, 713, 729);
                        break;

                    case "Done":
                        TorrentRover.Properties.Settings.Default.lvRNextRun = (int) FileData.GetColumnWidth(column, 820, 804);
                        break;

                    default:
                        throw new Exception("Unknown column");
                }
            }
            // Builds a plus-separated list of headers in display order. Example: DisplayIndex 0
            // "Title" and 1 "Site" give "Title+Site+" before the trim.
            TorrentRover.Properties.Settings.Default.lvRColumnOrder = string.Empty;
            // Each pass picks the column whose DisplayIndex equals the index, so the result
            // follows what the user sees rather than the declaration order.
            for (int index = 0; index < roversGrid.Columns.Count; index++)
            {
                foreach (DataGridColumn column in roversGrid.Columns)
                {
                    if ((column.DisplayIndex == index))
                    {
                        TorrentRover.Properties.Settings.Default.lvRColumnOrder = TorrentRover.Properties.Settings.Default.lvRColumnOrder + column.Header + "+";
                    }

                }
            }
            // Drops the trailing plus. This throws if the grid has no columns, because the string
            // is then empty.
            TorrentRover.Properties.Settings.Default.lvRColumnOrder = TorrentRover.Properties.Settings.Default.lvRColumnOrder.Substring(0, TorrentRover.Properties.Settings.Default.lvRColumnOrder.Length - 1);
            // Same rule as the first grid: every header must match a case, or the exit throws
            // before saving.
            foreach (DataGridColumn column in torrentGrid.Columns)
            {
                switch ((string) column.Header)
                {
                    case "Rank":
                        TorrentRover.Properties.Settings.Default.lvTSite = (int) FileData.GetColumnWidth(column, 752, 736);
                        break;

                    case "Site":
                        TorrentRover.Properties.Settings.Default.lvTRank = (int) FileData.GetColumnWidth(column, 377, 361);
                        break;

                    case "Title":
                        TorrentRover.Properties.Settings.Default.lvTTitle = (int) FileData.GetColumnWidth(column, 375, 359);
                        break;

                    case "Size":
                        TorrentRover.Properties.Settings.Default.lvTIsBest = (int) FileData.GetColumnWidth(column, 499, 483);
                        break;

                    case "Seeders":
                        TorrentRover.Properties.Settings.Default.lvTPoints = (int) FileData.GetColumnWidth(column, 434, 418);
                        break;

                    case "Leechers":
                        TorrentRover.Properties.Settings.Default.lvTCategory = (int) FileData.GetColumnWidth(column, 724, 708);
                        break;

                    case "Files":
                        TorrentRover.Properties.Settings.Default.lvTAge = (int) FileData.GetColumnWidth(column, 244, 228);
                        break;

                    case "Category":
                        TorrentRover.Properties.Settings.Default.lvTSize = (int) FileData.GetColumnWidth(column, 151, 135);
                        break;

                    case "SubCategory":
                        TorrentRover.Properties.Settings.Default.lvTSeeders = (int) FileData.GetColumnWidth(column, 127, 111);
                        break;

                    case "Age":
                        TorrentRover.Properties.Settings.Default.lvTLeechers = (int) FileData.GetColumnWidth(column, 311, 295);
                        break;

                    case "Rating":
                        TorrentRover.Properties.Settings.Default.lvTRating = (int) FileData.GetColumnWidth(column, 794, 778);
                        break;

                    case "Points":
                        TorrentRover.Properties.Settings.Default.lvTComments = (int) FileData.GetColumnWidth(column, 883, 867);
                        break;

                    case "IsBest":
                        TorrentRover.Properties.Settings.Default.lvTFiles = (int) FileData.GetColumnWidth(column, 187, 171);
                        break;

                    case "Comments":
                        // Only this column stores its raw ActualWidth, without going through
                        // GetColumnWidth or the int cast.
                        TorrentRover.Properties.Settings.Default.lvTSLRatio = column.ActualWidth;
                        break;

                    default:
                        throw new Exception("Unknown column");
                }
            }
            TorrentRover.Properties.Settings.Default.lvTColumnOrder = string.Empty;
            for (int index = 0; index < torrentGrid.Columns.Count; index++)
            {
                foreach (DataGridColumn column in torrentGrid.Columns)
                {
                    if (column.DisplayIndex == index)
                    {
                        TorrentRover.Properties.Settings.Default.lvTColumnOrder = TorrentRover.Properties.Settings.Default.lvTColumnOrder + column.Header + "+";
                    }
                }
            }
            // Trims the trailing plus. An empty grid would make this throw.
            TorrentRover.Properties.Settings.Default.lvTColumnOrder = TorrentRover.Properties.Settings.Default.lvTColumnOrder.Substring(0, TorrentRover.Properties.Settings.Default.lvTColumnOrder.Length - 1);
            // Everything above goes to disk in one Save call, so a throw earlier in the handler
            // leaves the stored settings unchanged.
            TorrentRover.Properties.Settings.Default.Save();
            if (MainApplication.TrayIcon != null)
            {
                // The icon is hidden before it is disposed, so it does not stay in the
                // notification area after exit.
                MainApplication.TrayIcon.Visibility = Visibility.Collapsed;
                MainApplication.TrayIcon.Dispose();
            }
            // The other windows are closed last, once the settings are saved. This window is
            // skipped because it is already closing.
            foreach (Window window in Application.Current.Windows)
            {
                if (window != this)
                {
                    window.Close();
                }
            }
        }
    }
}
