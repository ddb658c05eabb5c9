/*
 * Holds the window's nested state types and its grid-focus helpers. The focus helpers put focus on
 * the selected row's cell. If that cell's content does not exist yet, they retry once through the
 * dispatcher. The small handler classes follow one pattern for a completion message: report an
 * error, or cast the event's UserState back to its vars struct and call the same operation again
 * with Pass + 1. SettingsLoader copies a string array into MainApplication state and then
 * refreshes the status widgets that read that state.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using TorrentRover;
using TorrentRover.Services;
using DataGridCell = System.Windows.Controls.DataGridCell;
using DataGridCellInfo = System.Windows.Controls.DataGridCellInfo;
using DataGridColumn = System.Windows.Controls.DataGridColumn;

namespace Ui
{
    public partial class MainWindow5 : Window
    {
        /// <summary>
        /// Travels as UserState of the regex request; IHRegexesCompletedHandler reads Callback back
        /// and resends with Pass incremented, so Pass counts attempts (0 becomes 1 on the first
        /// retry).
        /// </summary>
        public struct SetIHRegexesVars
        {
            public PostSetIHRegexes Callback { get; set; }
            public int Pass { get; set; }
        }

        /// <summary>
        /// The static constructor creates the shared rover cache once per type, before any instance
        /// or static member is used.
        /// </summary>
        static MainWindow5()
        {
            roverCache = new ObservableCollection<RoverData>();
        }

        /// <summary>
        /// Carried as UserState so a retry can call SetServerAsync again with the same Download,
        /// IsStartup and Callback; only Pass changes, going up by one each time.
        /// </summary>
        public struct AsyncVars
        {
            public bool Download { get; set; }
            public bool IsStartup { get; set; }
            public PostSetServerVars Callback { get; set; }
            public int Pass { get; set; }
        }

        #region rovers APIs

        /// <summary>
        /// Groups a rover collection, a filename and an error-display flag into one value.
        /// </summary>
        private struct RoverSaveRequest
        {
            public ObservableCollection<RoverData> roversCopy;
            public string filename;
            public bool showErrors;
        }

        #endregion

        private void ApplyRoverSortAfterSorting()
        {
            ApplyRoverSortSettings();
        }

        private void ApplyTorrentSortAfterSorting()
        {
            ApplyTorrentSortSettings();
        }

        /// <summary>
        /// Does nothing without a selection; otherwise it targets the remembered rover column, or
        /// the first column when none is remembered.
        /// </summary>
        private void FocusRoverCell()
        {
            if (roversGrid.SelectedItem == null)
                return;

            AppUtilities.SelectRover(roversGrid.SelectedItem as RoverData);
            roversGrid.CurrentCell = new DataGridCellInfo(roversGrid.SelectedItem as RoverData, (roverCellColumn != null) ? (roverCellColumn) : (roversGrid.Columns[0]));
            DataGridCellInfo currentCell = roversGrid.CurrentCell;

            // GetCellContent returns null for a row that has not been generated yet, so focus is
            // attempted only when the cell element already exists.
            if (currentCell.IsValid && currentCell.Item != null && currentCell.Column.GetCellContent(currentCell.Item) != null)
            {
                // The content element's Parent is the DataGridCell that wraps it, and focus is
                // given to that cell.
                DataGridCell cell = currentCell.Column.GetCellContent(currentCell.Item).Parent as DataGridCell;
                cell.Focus();

                return;
            }

            // Queues a single retry after the dispatcher has handled the work already pending; the
            // deferred method does not queue again, so a second miss leaves focus unchanged.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(FocusRoverCellDeferred), new object[0]);
        }

        private void FocusRoverCellDeferred()
        {
            DataGridCellInfo currentCell = roversGrid.CurrentCell;

            if (currentCell.IsValid && currentCell.Item != null && currentCell.Column.GetCellContent(currentCell.Item) != null)
            {
                DataGridCell cell = currentCell.Column.GetCellContent(currentCell.Item).Parent as DataGridCell;
                cell.Focus();
            }
        }

        private void ApplyTorrentSortAfterSearchChange()
        {
            ApplyTorrentSortSettings();
        }

        private void ApplyRoverSortOnLoad()
        {
            ApplyRoverSortSettings();
        }

        private void ApplyTorrentSortOnLoad()
        {
            ApplyTorrentSortSettings();
        }

        /// <summary>
        /// Unlike the rover version there is no early return, so a null or non-TorrentData
        /// selection gives a null Item; the check below fails and the deferred retry then does
        /// nothing either.
        /// </summary>
        private void FocusTorrentCell()
        {
            torrentGrid.CurrentCell = new DataGridCellInfo(torrentGrid.SelectedItem as TorrentData, (torrentCellColumn != null) ? (torrentCellColumn) : (torrentGrid.Columns[0]));
            DataGridCellInfo currentCell = torrentGrid.CurrentCell;

            if (currentCell.IsValid && currentCell.Item != null && currentCell.Column.GetCellContent(currentCell.Item) != null)
            {
                DataGridCell cell = currentCell.Column.GetCellContent(currentCell.Item).Parent as DataGridCell;
                cell.Focus();

                return;
            }

            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(FocusTorrentCellDeferred), new object[0]);
        }

        private void FocusTorrentCellDeferred()
        {
            DataGridCellInfo currentCell = torrentGrid.CurrentCell;

            if (currentCell.IsValid && currentCell.Item != null && currentCell.Column.GetCellContent(currentCell.Item) != null)
            {
                DataGridCell cell = currentCell.Column.GetCellContent(currentCell.Item).Parent as DataGridCell;
                cell.Focus();
            }
        }

        private void DownloadSelectedTorrent()
        {
            AppUtilities.BeginDownload(torrentGrid.SelectedItem as TorrentData, true);
        }

        /// <summary>
        /// Runs only when the rover list is empty. It records the element reported as focused,
        /// moves focus to the search box and then to the grid, and finally returns focus to the
        /// recorded element.
        /// </summary>
        private void FocusRoverGrid()
        {
            if (rovers.Count < 1)
            {
                System.Windows.IInputElement focusedElement = SubscriptionEditWindow.GetFocusedElement(743, 710);
                searchBox.Focus();

                roversGrid.Focus();

                focusedElement.Focus();
            }
        }

        static void IgnoreFlag(bool flag)
        {
        }

        private void OpenRoverDetails()
        {
            AppUtilities.ShowOwnedWindow(new SubscriptionEditWindow(roversGrid.SelectedItem as RoverData), this);
        }

        private void OpenContextMenu()
        {
            // The direct cast throws InvalidCastException if the resource is not a ContextMenu;
            // setting IsOpen shows the menu.
            System.Windows.Controls.ContextMenu contextMenu = (System.Windows.Controls.ContextMenu)TrackerData.GetResource(this, MainWindow4.DecodeString(1267225770), 92, 54);
            contextMenu.IsOpen = true;
        }

        /// <summary>
        /// Completion requires both ApplyFlag and BeginLoad. Whichever runs second finds both flags
        /// set and marks startup complete. For example, ApplyFlag first sets isReady only;
        /// BeginLoad then sets hasStarted, sees isReady and completes.
        /// </summary>
        private sealed class StateSetter
        {
            public bool hasStarted;
            public bool isReady;
            public MainWindow5 owner;

            /// <summary>
            /// The flag argument is not read; the call itself is the signal.
            /// </summary>
            public void ApplyFlag(bool flag)
            {
                isReady = true;

                if (hasStarted && isReady)
                {
                    MainApplication.IsStartupComplete = true;
                    AppUtilities.LogTimestamp(MainWindow4.LookupString(2046535798));
                    AppUtilities.CheckElapsed(MainWindow4.LoadCachedString(881668495));
                }
            }

            public void BeginLoad()
            {
                hasStarted = true;

                if (isReady)
                {
                    MainApplication.IsStartupComplete = true;
                    AppUtilities.LogTimestamp(MainWindow4.LoadCachedString(881668495));
                    AppUtilities.CheckElapsed(MainWindow4.DecodeString(1267225637));
                }
            }
        }

        private sealed class IHRegexesCompletedHandler
        {
            public MainWindow5 owner;
            public GetIHRegexesCompletedEventArgs regexArgs;

            /// <summary>
            /// When PathExistsOrEmpty is true the error handler gets the original event args.
            /// Otherwise the regex load is resent with the same callback and the next pass number.
            /// </summary>
            public void HandleIHRegexesCompleted(string message)
            {
                if (AuthenticateClient.PathExistsOrEmpty(message, 885, 844))
                {
                    owner.HandleRegexesError(regexArgs);
                    return;
                }

                // Unboxing throws InvalidCastException unless UserState holds exactly a
                // SetIHRegexesVars.
                SetIHRegexesVars vars = (SetIHRegexesVars)regexArgs.UserState;
                owner.LoadRegexesAsync(vars.Callback, vars.Pass + 1);
            }
        }

        private sealed class AppStartupHandler
        {
            public MainWindow5 owner;
            public AppStartupCompletedEventArgs startupArgs;

            /// <summary>
            /// Same retry shape as the regex handler, but it re-drives SetServerAsync from the
            /// AsyncVars stored with the startup request.
            /// </summary>
            public void HandleAppStartupCompleted(string message)
            {
                if (AuthenticateClient.PathExistsOrEmpty(message, 868, 861))
                {
                    owner.HandleAppStartupError(startupArgs);
                    return;
                }

                AsyncVars vars = (AsyncVars)startupArgs.UserState;
                owner.SetServerAsync(vars.Download, vars.IsStartup, vars.Callback, vars.Pass + 1);
            }
        }

        private sealed class DownloadCheckHandler
        {
            public MainWindow5 owner;
            public DownloadCheckCompletedEventArgs checkArgs;

            /// <summary>
            /// Matches AppStartupHandler except for where the error goes: the check args are passed
            /// to ReportCheckResult.
            /// </summary>
            public void HandleDownloadCheckCompleted(string message)
            {
                if (AuthenticateClient.PathExistsOrEmpty(message, 868, 861))
                {
                    owner.ReportCheckResult(checkArgs);
                    return;
                }

                AsyncVars vars = (AsyncVars)checkArgs.UserState;
                owner.SetServerAsync(vars.Download, vars.IsStartup, vars.Callback, vars.Pass + 1);
            }
        }

        private sealed class SettingsLoader
        {
            public string[] values;
            public MainWindow5 owner;

            /// <summary>
            /// Reads indexes 1 through 10 and never index 0, so values needs at least 11 entries or
            /// an IndexOutOfRangeException is thrown. All MainApplication fields are set before the
            /// UI calls because those calls read them.
            /// </summary>
            public void LoadSettings()
            {
                MainApplication.LastActivityTime = AuthenticateClient.ParseDateTime(values[1], 885, 844);
                MainApplication.LastSyncTime = AuthenticateClient.ParseDateTime(values[2], 359, 350);
                MainApplication.ErrorCode = GetRegexesCompletedEventArgs.ParseLength(values[3], 771, 828);
                MainApplication.RefreshCount = GetRegexesCompletedEventArgs.ParseLength(values[4], 348, 355);
                MainApplication.RetryInterval = IntToStringConverter.ParseTimeSpan(values[5], 368, 300);
                MainApplication.LastError = values[6];
                // Kept local because it only drives the checkbox update below.
                bool active = DownloadCheckCompletedEventArgs.ParseBool(values[7], 887, 820);
                MainApplication.LatestStableVersion = values[8];
                MainApplication.LatestBetaVersion = values[9];
                MainApplication.LatestEditionVersion = values[10];
                owner.UpdateSpinner();
                AppUtilities.SetStatusOnline();
                owner.UpdateActiveCheckBox(active);

                // A recent sync shows a fixed label text; otherwise the stored LastError becomes
                // the status text.
                if (MainWindow5.IsRecentDate(MainApplication.LastSyncTime))
                    owner.optionsLabelText5.Text = MainWindow4.LookupString(2046535806);
                else
                    owner.SetStatusText(MainApplication.LastError);

                // Both calls pass in the freshly parsed times and counters, so they must run after
                // the assignments above.
                owner.ShowTimeRemaining(MainApplication.LastSyncTime, MainApplication.LastActivityTime, MainApplication.RetryInterval);
                owner.ShowProgress(MainApplication.LastSyncTime, MainApplication.RefreshCount, MainApplication.ErrorCode);
                owner.UpdateStatusColors();
                owner.UpdateButtonVisibility();
            }
        }
    }
}
