/*
 * Handles the end of a torrent-file download and the start of a search. RetryDownload takes a
 * failed download, and OpenTorrentFile takes a file that was saved to disk. For messages or file
 * contents they recognise, both call DownloadTorrentFile again with attempt + 1. Otherwise they
 * set result.IsFinished, report the error, set the status offline and show a tray balloon or
 * message box as Settings.Default allows. Both return early unless the main window is a
 * MainWindow5. StartSearch clears four flags on the RoverSearch and hands it to
 * SubmitSearchRequest.
 */
using System;
using System.IO;
using System.Windows;
using Hardcodet.Wpf.TaskbarNotification;
using TorrentRover;
using TorrentRover.Properties;
using TorrentRover.Services;
using MessageBox = System.Windows.MessageBox;
using Process = System.Diagnostics.Process;

// ReSharper disable CheckNamespace
namespace Ui
{
    public static partial class AppUtilities
    {

        #region Callbacks

        /// <summary>
        /// Handles a failed download: deletes any partial file, retries for the recognised error
        /// messages, and otherwise marks the item unfinished and notifies the user. Each retry
        /// passes attempt + 1, so the recursion through DownloadTorrentFile is bounded.
        /// </summary>
        private static void RetryDownload(TorrentData result, Exception error, string filePath, int attempt, bool isUserInitiated)
        {
            // Returns without touching result or the partial file, so a callback that arrives
            // while another window is the main window has no effect.
            if (!(Application.Current.MainWindow is MainWindow5))
                return;
            // Deletion errors are swallowed, so a file that cannot be removed still lets the retry
            // decision below run.
            if (AuthenticateClient.PathExistsOrEmpty(filePath, 809, 787))
                try { File.Delete(filePath); }
                catch { }
            // The message is lowercased and each branch compares it with == against a looked-up
            // string, so only a whole-message match selects a branch.
            string message = TitleTextExtensions.ToLowerSafe(error.Message);
            if (message == MainWindow4.DecodeString(1267225982) || message == MainWindow4.LoadCachedString(881668398) || message == MainWindow4.LookupString(2046535983) || message == MainWindow4.DecodeString(1267225981))
            {
                // Allows retries while attempt is 0 or 1; with the matching Anonymouse
                // setting, counts 2 and 3 also retry, giving up to four retries instead of two.
                if (attempt < 2 || (attempt < 4 && Settings.Default.Anonymouse == MainWindow4.DecodeString(1267225636)))
                {
                    // Example: a failure at attempt 1 retries with 2. If that fails the same way,
                    // 2 is not below 2, so unless the Anonymouse setting matches, the code falls
                    // through to the give-up steps.
                    DownloadTorrentFile(result, attempt + 1, isUserInitiated);
                    return;
                }
                // IsFinished is cleared and the status goes offline. Unlike the third and fourth
                // groups, this group does not pass the error to ReportException.
                result.IsFinished = false;
                SetStatusOffline();
                if (Settings.Default.ShowBalloonNotifications)
                    MainApplication.TrayIcon.ShowBalloonTip(MainWindow4.LookupString(2046535982), result.Title, BalloonIcon.Info);
                // The modal box is shown only when isUserInitiated is set, so background downloads end
                // with at most a balloon tip.
                if (isUserInitiated)
                    MessageBox.Show(MainWindow4.LookupString(2046535953), MainWindow4.DecodeString(1267225980), MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                return;
            }
            // Uses the same attempt limits as the first group, but compares Anonymouse with a
            // different looked-up string.
            if (message == MainWindow4.DecodeString(1267225979) || message == MainWindow4.LoadCachedString(881668399))
            {
                if (attempt < 2 || (attempt < 4 && Settings.Default.Anonymouse == MainWindow4.LoadCachedString(881668481)))
                {
                    DownloadTorrentFile(result, attempt + 1, isUserInitiated);
                    return;
                }
                result.IsFinished = false;
                SetStatusOffline();
                if (Settings.Default.ShowBalloonNotifications)
                    MainApplication.TrayIcon.ShowBalloonTip(MainWindow4.DecodeString(1267225638), result.Title, BalloonIcon.Info);
                if (isUserInitiated)
                    MessageBox.Show(MainWindow4.DecodeString(1267225978), MainWindow4.LoadCachedString(881668396), MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                return;
            }
            // From this group on, running out of retries also sends the error to ReportException
            // before the status goes offline.
            if (message == MainWindow4.LoadCachedString(881668427))
            {
                if (attempt < 2 || (attempt < 4 && Settings.Default.Anonymouse == MainWindow4.LoadCachedString(881668481)))
                {
                    DownloadTorrentFile(result, attempt + 1, isUserInitiated);
                    return;
                }
                result.IsFinished = false;
                ReportException(error, MainWindow4.DecodeString(1267225977));
                SetStatusOffline();
                if (Settings.Default.ShowBalloonNotifications)
                    MainApplication.TrayIcon.ShowBalloonTip(MainWindow4.LoadCachedString(881668397), result.Title, BalloonIcon.Info);
                if (isUserInitiated)
                    MessageBox.Show(MainWindow4.LoadCachedString(881668386), MainWindow4.LookupString(2046535952), MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                return;
            }
            // Like the previous group, but this one compares Anonymouse with a third looked-up
            // string.
            if (message == MainWindow4.LookupString(2046535862))
            {
                if (attempt < 2 || (attempt < 4 && Settings.Default.Anonymouse == MainWindow4.LookupString(2046535955)))
                {
                    DownloadTorrentFile(result, attempt + 1, isUserInitiated);
                    return;
                }
                result.IsFinished = false;
                ReportException(error, MainWindow4.LoadCachedString(881668387));
                SetStatusOffline();
                if (Settings.Default.ShowBalloonNotifications)
                    MainApplication.TrayIcon.ShowBalloonTip(MainWindow4.LookupString(2046535982), result.Title, BalloonIcon.Info);
                if (isUserInitiated)
                    MessageBox.Show(MainWindow4.LookupString(2046535954), MainWindow4.DecodeString(1267225639), MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                return;
            }
            // A message that matches no group is never retried, even at attempt 0. It is reported
            // at once and the user is notified.
            result.IsFinished = false;
            ReportException(error, MainWindow4.LoadCachedString(881668384));
            SetStatusOffline();
            if (Settings.Default.ShowBalloonNotifications)
                MainApplication.TrayIcon.ShowBalloonTip(MainWindow4.LookupString(2046535982), result.Title, BalloonIcon.Info);
            if (isUserInitiated)
                MessageBox.Show(MainWindow4.LookupString(2046535953), MainWindow4.DecodeString(1267225980), MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
        }

        /// <summary>
        /// Reads the saved file as text to decide whether it holds one of four rejected bodies. A
        /// rejected body leads to a retry or a give-up; any other content marks the item finished
        /// and may open the file.
        /// </summary>
        private static void OpenTorrentFile(TorrentData result, string NameAndPath, bool isUserInitiated, int attempt)
        {
            // Unlike RetryDownload, this early return also clears IsDownloading.
            if (!(Application.Current.MainWindow is MainWindow5))
            {
                result.IsDownloading = false;
                return;
            }
            string content = null;
            try
            {
                // FileMode.Open throws when the file is missing, and the catch below treats that
                // like any other read failure.
                using (FileStream stream = new FileStream(NameAndPath, FileMode.Open))
                using (StreamReader reader = new StreamReader(stream))
                    content = reader.ReadToEnd();
            }
            catch (Exception exception)
            {
                // A read failure is reported and shown as a balloon, but no retry is made and the
                // file is not deleted.
                result.IsFinished = false;
                ReportException(exception, MainWindow4.DecodeString(1267225976));
                if (Settings.Default.ShowBalloonNotifications)
                    MainApplication.TrayIcon.ShowBalloonTip(MainWindow4.DecodeString(1267225638), result.Title, BalloonIcon.Info);
                return;
            }
            string status = TitleTextExtensions.ToLowerSafe(content);
            // Content equal to one of the four rejected values takes the retry path; any other
            // content is a downloaded file and goes on to the success branch.
            if (status == MainWindow4.LookupString(2046535957) || status == MainWindow4.LookupString(2046535956) || status == MainWindow4.LookupString(2046535959) || status == MainWindow4.LookupString(2046535958))
            {
                // The rejected body is deleted before the retry so it cannot be mistaken for the
                // next result.
                if (AuthenticateClient.PathExistsOrEmpty(NameAndPath, 267, 305))
                    try { File.Delete(NameAndPath); }
                    catch { }
                // Uses the same limits as RetryDownload. When it gives up, no message box is
                // shown, even for user-initiated downloads.
                if (attempt < 2 || (attempt < 4 && Settings.Default.Anonymouse == MainWindow4.LoadCachedString(881668481)))
                {
                    DownloadTorrentFile(result, attempt + 1, isUserInitiated);
                    return;
                }
                result.IsFinished = false;
                SetStatusOffline();
                if (Settings.Default.ShowBalloonNotifications)
                    MainApplication.TrayIcon.ShowBalloonTip(MainWindow4.LoadCachedString(881668397), result.Title, BalloonIcon.Info);
                return;
            }
            // Any content outside the four rejected values counts as a finished download.
            result.IsFinished = true;
            if (Settings.Default.ShowBalloonNotifications)
                MainApplication.TrayIcon.ShowBalloonTip(MainWindow4.LookupString(2046535961), result.Title, BalloonIcon.Info);
            if (Settings.Default.AutoOpenDownloadedTorrents)
                try
                {
                    // The file path itself is started as the process. Close and Dispose release
                    // only this Process object, not whatever the start launched.
                    Process process = new Process();
                    process.StartInfo.FileName = NameAndPath;
                    process.StartInfo.CreateNoWindow = true;
                    process.Start();
                    process.Close();
                    process.Dispose();
                }
                catch (Exception ex)
                {
                    // The lowercased message is matched first by prefix and then by substring.
                    // Each match shows its own message box and returns without rethrowing.
                    string text = TitleTextExtensions.ToLowerSafe(ex.Message);
                    if (text.StartsWith(MainWindow4.LoadCachedString(881668385)) || text.StartsWith(MainWindow4.LoadCachedString(881668390)))
                    {
                        MessageBox.Show(MainWindow4.LoadCachedString(881668391), MainWindow4.LookupString(2046535960), MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                        return;
                    }
                    if (text.Contains(MainWindow4.DecodeString(1267225975)))
                    {
                        MessageBox.Show(MainWindow4.DecodeString(1267225974), MainWindow4.LoadCachedString(881668388), MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                        return;
                    }
                    // Any other start failure is reported and then rethrown to the caller of
                    // OpenTorrentFile.
                    ReportException(ex, MainWindow4.DecodeString(1267225973));
                    throw ex;
                }
        }
        #endregion
        /// <summary>
        /// Public entry for a new search from the first attempt. Both the page and the callback go
        /// on to SubmitSearchRequest unchanged.
        /// </summary>
        public static void StartSearch(RoverSearch search, int page, GetTorrentDataCallBack callback, bool directUserAction)
        {
            // Overload that starts at attempt 1.
            StartSearch(search, page, callback, 1, directUserAction);
        }

        public static void StartSearch(RoverSearch search, int page, GetTorrentDataCallBack callback, int attempt, bool directUserAction)
        {
            // Refuses the search by throwing when this check on search.Search returns true, before
            // any flags are reset or a request is sent.
            if (AuthenticateClient.PathExistsOrEmpty(search.Search, 192, 249))
                throw new Exception(MainWindow4.LookupString(2046535963));
            // All four flags are cleared before submitting, so none keeps a value from an earlier
            // search with this RoverSearch.
            search.KATBack = false; search.BTJBack = false; search.IHBack = false; search.TPBBack = false;
            // The attempt count is passed through unchanged, so a caller of the longer overload
            // can resume a search at a later attempt.
            SubmitSearchRequest(search, page, callback, attempt, directUserAction);
        }
    }
}
