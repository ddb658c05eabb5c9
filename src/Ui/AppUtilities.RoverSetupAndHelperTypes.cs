/*
 * Works on the rover list held by MainWindow5: one routine fills in null search and torrent
 * collections and wires up existing ones, and another hands due queued searches to
 * ProcessRoverData. Two launch helpers start external processes; on failure they send a report and
 * then either prompt for a folder or show a warning box. The rest are small status setters that
 * call SetStatusOnline or SetStatusOffline, value holders for thread, search-download and e-mail
 * data, and notifier objects whose methods act on their stored fields. The rover routines, and the
 * download notifier, return early unless the application's main window is a MainWindow5.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TorrentRover;
using TorrentRover.Services;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Windows.Media.Animation;
using System.Diagnostics;
using System.Windows.Interop;
using TorrentRover.Properties;
using System.Security.Permissions;
using Hardcodet.Wpf.TaskbarNotification;
using System.Management;
using System.Windows.Threading;

namespace Ui
{
    public static partial class AppUtilities
    {
        /// <summary>
        /// ProcessRoverData runs for a rover only when four things hold: it is Queued, it has a
        /// LastRoverSearch, that search is not finished, and either DateNextRun is earlier than now
        /// or the search has never run (DateLastRan still default). For example, a queued rover
        /// whose DateNextRun is an hour ahead but whose search has a default DateLastRan is still
        /// processed. A null LastRoverSearch is checked before any of its properties are read.
        /// </summary>
        public static void SyncRoverSearches()
        {
            if (!(Application.Current.MainWindow is MainWindow5))
            {
                return;
            }
            if (MainWindow5.rovers == null)
            {
                return;
            }
            for (int i = 0; i < MainWindow5.rovers.Count; i++)
            {
                if (MainWindow5.rovers[i].LastRoverSearch == null)
                {
                    continue;
                }
                if (MainWindow5.rovers[i].Status != TorrentRover.Statuses.Queued)
                {
                    continue;
                }
                if (MainWindow5.rovers[i].LastRoverSearch.IsFinished)
                {
                    continue;
                }
                // The default-date test lets a search that has never run start at once, without
                // waiting for its scheduled time.
                if (MainWindow5.rovers[i].DateNextRun < DateTime.Now || MainWindow5.rovers[i].LastRoverSearch.DateLastRan == default(DateTime))
                {
                    ProcessRoverData(MainWindow5.rovers[i]);
                }
            }
        }

        /// <summary>
        /// Tries three candidate executables in a fixed order and launches the first one found,
        /// passing a prefix string plus the escaped address. If none is found, the address goes
        /// straight to Process.Start. step records which branch was taken, so the crash report
        /// shows where the launch failed; after reporting, the address is passed to
        /// PromptFolderPath.
        /// </summary>
        public static void OpenInBrowser(string address)
        {
            string step = string.Empty;
            try
            {
                if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + MainWindow4.LookupString(2046536052)))
                {
                    step = MainWindow4.DecodeString(1267225950);
                    Process.Start(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + MainWindow4.LookupString(2046536052), MainWindow4.LoadCachedString(881668301) + EscapeArgument(address));
                }
                else if (File.Exists(MainWindow4.DecodeString(1267225949)))
                {
                    step = MainWindow4.DecodeString(1267225948);
                    Process.Start(MainWindow4.DecodeString(1267225949), MainWindow4.LoadCachedString(881668290) + EscapeArgument(address));
                }
                else if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + MainWindow4.LookupString(2046536055)))
                {
                    step = MainWindow4.DecodeString(1267225947);
                    Process.Start(MainWindow4.DecodeString(1267225946), MainWindow4.LoadCachedString(881668290) + EscapeArgument(address));
                }
                else
                {
                    step = MainWindow4.DecodeString(1267225945);
                    Process.Start(address);
                }
            }
            catch (Exception ex)
            {
                SendCrashReport(ex, MainWindow4.LoadCachedString(881668291), false, step);
                PromptFolderPath(address);
            }
        }

        /// <summary>
        /// Percent-encodes only double quotes and spaces so the address stays a single argument
        /// after the prefix; for example a"b c becomes a%22b%20c. Null or empty input is returned
        /// unchanged.
        /// </summary>
        private static string EscapeArgument(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            return value.Replace("\"", "%22").Replace(" ", "%20");
        }

        /// <summary>
        /// Opens the path through the shell. On failure it sends an exception report and shows a
        /// warning box instead of letting the exception propagate.
        /// </summary>
        public static void OpenWithShell(string path)
        {
            try
            {
                Process.Start(path);
            }
            catch (Exception ex)
            {
                SendExceptionReport(ex, MainWindow4.DecodeString(1267225944), false);
                MessageBox.Show(MainWindow4.LoadCachedString(881668288), MainWindow4.LookupString(2046536054), MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
            }
        }

        /// <summary>
        /// A null RoverSearches is replaced with an empty collection and the rover is then skipped,
        /// so WireUpRoverSearches runs only on collections that already existed. The inner loop
        /// repeats this pattern for each search: a null Torrents collection is replaced, and
        /// WireUpTorrents is called only on existing ones.
        /// </summary>
        public static void InitializeRoverSearches()
        {
            if (!(Application.Current.MainWindow is MainWindow5))
            {
                return;
            }
            if (MainWindow5.rovers == null || MainWindow5.rovers.Count <= 0)
            {
                return;
            }
            for (int i = 0; i < MainWindow5.rovers.Count; i++)
            {
                if (MainWindow5.rovers[i].RoverSearches == null)
                {
                    MainWindow5.rovers[i].RoverSearches = new System.Collections.ObjectModel.ObservableCollection<RoverSearch>();
                    continue;
                }
                MainWindow5.rovers[i].WireUpRoverSearches();
                // Checked again after wiring, so the inner loop runs only when the rover has at
                // least one search.
                if (MainWindow5.rovers[i].RoverSearches == null || MainWindow5.rovers[i].RoverSearches.Count <= 0)
                {
                    continue;
                }
                for (int j = 0; j < MainWindow5.rovers[i].RoverSearches.Count; j++)
                {
                    if (MainWindow5.rovers[i].RoverSearches[j].Torrents == null)
                    {
                        MainWindow5.rovers[i].RoverSearches[j].Torrents = new System.Collections.ObjectModel.ObservableCollection<TorrentData>();
                        continue;
                    }
                    MainWindow5.rovers[i].RoverSearches[j].WireUpTorrents();
                }
            }
        }

        /// <summary>
        /// Each fetch outcome gets its own entry point; the three error variants all set the status
        /// offline.
        /// </summary>
        private static void SetOnlineAfterFetch()
        {
            SetStatusOnline();
        }

        private static void SetOfflineAfterFirstErrorGroup()
        {
            SetStatusOffline();
        }

        private static void SetOfflineAfterSecondErrorGroup()
        {
            SetStatusOffline();
        }

        private static void SetOfflineAfterOtherError()
        {
            SetStatusOffline();
        }

        /// <summary>
        /// Bundles what a fetch needs: the address, its source, whether the user started it, and
        /// the callback to run afterwards.
        /// </summary>
        public struct ThreadInfo
        {
            public string Address { get; set; }
            public string Source { get; set; }
            public bool DirectUserAction { get; set; }
            public PostGetSource Callback { get; set; }
        }

        private struct RoverSearchInfo
        {
            public string FilePath { get; set; }
            public string DownloadPath { get; set; }
            public int Attempts { get; set; }
            public TorrentRover.TorrentData Torrent { get; set; }
            public bool IsUserInitiated { get; set; }
        }

        public struct EmailVars
        {
            public string Error { get; set; }
            public bool Crash { get; set; }
        }

        private sealed class ErrorNotifier
        {
            /// <summary>
            /// When true, Notify shows a warning box instead of changing the status.
            /// </summary>
            public bool directUserAction;

            /// <summary>
            /// For a direct user action a warning box is shown and the status stays as it is;
            /// otherwise the status is set offline.
            /// </summary>
            public void Notify()
            {
                if (directUserAction)
                {
                    MessageBox.Show(MainWindow4.LookupString(2046535799), MainWindow4.DecodeString(1267225639), MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                    return;
                }
                SetStatusOffline();
            }
        }

        private sealed class DownloadNotifier
        {
            public TorrentRover.TorrentData torrent;
            public bool isUserInitiated;

            /// <summary>
            /// On success the processed counter is incremented and shown in processedCountText,
            /// then DownloadTorrentFile is called with 1 and the same user flag. On failure
            /// IsDownloading is cleared, and a tray balloon shows the torrent title if balloon
            /// notifications are enabled. Only user-initiated downloads go further: the method
            /// shows a PaymentWindow owned by the main window when CanDownload returns true, and
            /// otherwise calls the main window's OnValidateClick with null arguments.
            /// </summary>
            public void OnDownloadComplete(bool success)
            {
                if (!(Application.Current.MainWindow is MainWindow5))
                {
                    return;
                }
                if (success)
                {
                    MainApplication.ProcessedItems++;
                    (Application.Current.MainWindow as MainWindow5).processedCountText.Text = MainApplication.ProcessedItems.ToString(CultureInfo.CurrentCulture);
                    DownloadTorrentFile(torrent, 1, isUserInitiated);
                    return;
                }
                torrent.IsDownloading = false;
                if (Settings.Default.ShowBalloonNotifications)
                {
                    MainApplication.TrayIcon.ShowBalloonTip(MainWindow4.DecodeString(1267225638), torrent.Title, BalloonIcon.Info);
                }
                if (!isUserInitiated)
                {
                    return;
                }
                if (CanDownload())
                {
                    ShowOwnedWindow(new PaymentWindow(true), Application.Current.MainWindow as MainWindow5);
                    return;
                }
                (Application.Current.MainWindow as MainWindow5).OnValidateClick(null, null);
            }
        }

        private sealed class EmptyHandler
        {
        }

        private sealed partial class PageParser
        {
            /// <summary>
            /// The page number, attempt count and user-action flag are kept together with the
            /// search and callback, so one object carries all the state of a page request.
            /// </summary>
            public TorrentRover.RoverSearch search;
            public int page;
            public GetTorrentDataCallBack callback;
            public int attempt;
            public bool directUserAction;
        }
    }
}
