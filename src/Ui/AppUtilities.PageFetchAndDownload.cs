/*
 * Fetches web pages as text and starts torrent file downloads, turning the results into queued
 * online or offline state changes on the application dispatcher. FetchPageText reads a page
 * without caching, checks the lower-cased text or the lower-cased exception message against stored
 * strings, and calls itself with a higher attempt count until attempt reaches 2. BeginDownload and
 * StartDownload go through MainWindow5.SetServer with a DownloadNotifier callback.
 * DownloadTorrentFile saves the file asynchronously with WebClient, and OnFileDownloadCompleted
 * then passes the carried state either to RetryDownload or to OpenTorrentFile. CanDownload decides
 * from MainApplication's sync, error and timing fields.
 */
namespace Ui
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Net;
    using System.Net.Cache;
    using System.Windows;
    using System.Windows.Threading;
    using TorrentRover;
    using TorrentRover.Properties;
    using TorrentRover.Services;

    public static partial class AppUtilities
    {
        /// <summary>
        /// Returns the page text, or null when an error branch ends the attempts. Each retry is a
        /// recursive call with attempt raised by one, so a caller starting at 0 makes at most three
        /// requests (attempts 0, 1 and 2).
        /// </summary>
        public static string FetchPageText(string url, int attempt, bool directUserAction)
        {
            WebRequest request = null;
            WebResponse response = null;
            Stream stream = null;
            StreamReader reader = null;
            string message = null;
            string result = null;
            string text = null;
            // The notifier captures directUserAction so that the unclassified-error branch can
            // raise a notification later on the dispatcher.
            ErrorNotifier notifier = new ErrorNotifier();
            notifier.directUserAction = directUserAction;
            try
            {
                request = AuthenticateClient.CreateWebRequest(url, 872, 821);
                // NoCacheNoStore makes every attempt go to the server instead of repeating a
                // cached copy of a bad page.
                GetRegexesCompletedEventArgs.SetCachePolicy(request, new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore), 318, 261);
                response = MainWindow2.GetWebResponse(request, 537, 587);
                stream = IntTextConverter.GetResponseStream(response, 291, 373);
                reader = new StreamReader(stream);
                text = MainWindow2.ReadAllText(reader, 327, 283);
                MainWindow2.CloseReader(reader, 197, 178);
                MainWindow2.CloseReader(reader, 1002, 914);
                RoverData.CloseStream(stream, 84, 38);
                PaymentOption.DisposeStream(stream, 660, 658);
                PurchaseSummaryWindow.CloseResponse(response, 711, 765);
                // The body is retried when it lacks the first stored string or contains the second
                // one. Once attempt is 2 or more, the else branch returns the text even if that
                // check still fails.
                if ((attempt < 2)
                    && (!IntTextConverter.MatchText(TitleTextExtensions.ToLowerSafe(text), MainWindow4.DecodeString(1267225728), 643, 685)
                        || IntTextConverter.MatchText(TitleTextExtensions.ToLowerSafe(text), MainWindow4.DecodeString(1267225954), 130, 175)))
                {
                    result = FetchPageText(url, ++attempt, notifier.directUserAction);
                }
                else
                {
                    // The success path queues SetOnlineAfterFetch on the application dispatcher without
                    // waiting, so the caller gets the text before that action runs.
                    Dispatcher dispatcher = MainWindow2.GetDispatcher(SubscriptionEditWindow.GetApplication(901, 1022), 145, 244);
                    // The delegate is created once and kept in a static field, so later calls
                    // reuse the same Action instance.
                    if (SetOnlineAfterFetchAction == null)
                    {
                        SetOnlineAfterFetchAction = new Action(SetOnlineAfterFetch);
                    }
                    ResourceStrings.BeginInvokeOnDispatcher(dispatcher, SetOnlineAfterFetchAction, null, 332, 336);
                    result = text;
                }
            }
            catch (Exception ex)
            {
                // The message is lower-cased before it is compared, so the stored match strings
                // are compared against lower-case text.
                message = TitleTextExtensions.ToLowerSafe(PaymentOption.GetExceptionMessage(ex, 281, 381));
                // The first retryable group of messages ends, after the last attempt, by queueing
                // SetOfflineAfterFirstErrorGroup and returning null.
                if (IntTextConverter.MatchText(message, MainWindow4.LookupString(2046535974), 946, 924)
                    || IntTextConverter.MatchText(message, MainWindow4.LookupString(2046535977), 461, 483))
                {
                    if (attempt < 2)
                    {
                        result = FetchPageText(url, ++attempt, notifier.directUserAction);
                    }
                    else
                    {
                        Dispatcher dispatcher = MainWindow2.GetDispatcher(SubscriptionEditWindow.GetApplication(299, 336), 67, 38);
                        if (SetOfflineAfterFirstErrorGroupAction == null)
                        {
                            SetOfflineAfterFirstErrorGroupAction = new Action(SetOfflineAfterFirstErrorGroup);
                        }
                        ResourceStrings.BeginInvokeOnDispatcher(dispatcher, SetOfflineAfterFirstErrorGroupAction, null, 193, 221);
                        result = null;
                    }
                }
                else if (IntTextConverter.MatchText(message, MainWindow4.LookupString(2046535976), 349, 371)
                    || IntTextConverter.MatchText(message, MainWindow4.LookupString(2046535979), 570, 532))
                {
                    // This group follows the same retry rule as the group above, but it queues its
                    // offline action through Application.Current.Dispatcher directly.
                    if (attempt < 2)
                    {
                        result = FetchPageText(url, ++attempt, notifier.directUserAction);
                    }
                    else
                    {
                        if (SetOfflineAfterSecondErrorGroupAction == null)
                        {
                            SetOfflineAfterSecondErrorGroupAction = new Action(SetOfflineAfterSecondErrorGroup);
                        }
                        Application.Current.Dispatcher.BeginInvoke(SetOfflineAfterSecondErrorGroupAction, null);
                        result = null;
                    }
                }
                else if (TitleTextExtensions.ToLowerSafe(ex.Message).Contains(MainWindow4.LookupString(2046535866)))
                {
                    ReportException(ex, MainWindow4.DecodeString(1267225953));
                    // The notification is queued, not called directly, so it runs on the UI thread
                    // after this method has returned null.
                    Application.Current.Dispatcher.BeginInvoke(new Action(notifier.Notify), new object[0]);
                    result = null;
                }
                else
                {
                    // Any exception not matched above is reported, marks the application offline
                    // through the queued action, and is never retried.
                    ReportException(ex, MainWindow4.DecodeString(1267225952));
                    if (SetOfflineAfterOtherErrorAction == null)
                    {
                        SetOfflineAfterOtherErrorAction = new Action(SetOfflineAfterOtherError);
                    }
                    Application.Current.Dispatcher.BeginInvoke(SetOfflineAfterOtherErrorAction, null);
                    result = null;
                }
            }
            return result;
        }

        /// <summary>
        /// Shorthand for BeginDownload with isUserInitiated set to false.
        /// </summary>
        public static void StartDownload(TorrentData torrent)
        {
            BeginDownload(torrent, false);
        }

        /// <summary>
        /// Continues only when the torrent is non-null, AuthenticateClient.PathExistsOrEmpty is
        /// false for both DownloadIsoHuntAnon and DownloadIsoHunt, and the main window is a
        /// MainWindow5. In every other case the method does nothing.
        /// </summary>
        public static void BeginDownload(TorrentData torrent, bool isUserInitiated)
        {
            // The notifier keeps the torrent and the flag so that OnDownloadComplete can use them
            // when SetServer calls back.
            DownloadNotifier notifier = new DownloadNotifier();
            notifier.torrent = torrent;
            notifier.isUserInitiated = isUserInitiated;
            if (notifier.torrent != null)
            {
                if (!AuthenticateClient.PathExistsOrEmpty(notifier.torrent.DownloadIsoHuntAnon, 548, 541))
                {
                    if (!AuthenticateClient.PathExistsOrEmpty(notifier.torrent.DownloadIsoHunt, 437, 396))
                    {
                        if (DoubleToStringConverter.GetMainWindow(SubscriptionEditWindow.GetApplication(749, 662), 717, 665) is MainWindow5)
                        {
                            LogTorrentData(notifier.torrent, logType.download, null);
                            // IsDownloading is set before SetServer runs, so the torrent already
                            // counts as downloading while the server step is in progress.
                            notifier.torrent.IsDownloading = true;
                            (Application.Current.MainWindow as MainWindow5).SetServer(true, false, new MainWindow5.PostSetServerVars(notifier.OnDownloadComplete));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when LastSyncTime is recent, or when LastError matches neither stored
        /// string.
        /// </summary>
        public static bool CanDownload()
        {
            if (MainWindow5.IsRecentDate(MainApplication.LastSyncTime))
            {
                return false;
            }
            if (IntTextConverter.MatchText(MainApplication.LastError, MainWindow4.LookupString(2046535978), 867, 847))
            {
                // For the first error string, a RefreshCount greater than ErrorCode blocks
                // downloading. Otherwise downloading is allowed only once LastActivityTime is
                // outside RetryInterval.
                if (MainWindow5.IsGreaterThan(MainApplication.RefreshCount, MainApplication.ErrorCode))
                {
                    return false;
                }
                return !MainWindow5.IsWithinWindow(MainApplication.LastActivityTime, MainApplication.RetryInterval);
            }
            if (IntTextConverter.MatchText(MainApplication.LastError, MainWindow4.LoadCachedString(881668392), 428, 384))
            {
                // The second string reverses the first rule: a RefreshCount not greater than
                // ErrorCode allows downloading at once, and a greater count waits for the retry
                // window to pass.
                if (!MainWindow5.IsGreaterThan(MainApplication.RefreshCount, MainApplication.ErrorCode))
                {
                    return true;
                }
                return !MainWindow5.IsWithinWindow(MainApplication.LastActivityTime, MainApplication.RetryInterval);
            }
            return false;
        }

        /// <summary>
        /// Returns without doing anything unless the main window is a MainWindow5. The attempt
        /// count travels with the download so that later retries can choose a different link.
        /// </summary>
        public static void DownloadTorrentFile(TorrentData torrent, int attempt, bool isUserInitiated)
        {
            string downloadUrl = null;
            if (!(DoubleToStringConverter.GetMainWindow(SubscriptionEditWindow.GetApplication(221, 166), 132, 208) is MainWindow5))
            {
                return;
            }
            // The sanitized title sits between two stored strings, which makes the saved file name
            // safe to use as a path.
            string fileName = PaymentOption.ReplaceOrConcat(MainWindow4.LookupString(2046535981), ToFileNamePart(torrent.Title), MainWindow4.DecodeString(1267225983), 39, 24);
            string filePath = ResolveTrackedPath(AuthenticateClient.ConcatStrings(Settings.Default.DownloadDirectory, fileName, 489, 427), 2);
            if (IntTextConverter.MatchText(Settings.Default.Anonymouse, MainWindow4.LookupString(2046535980), 91, 119))
            {
                downloadUrl = torrent.DownloadIsoHuntAnon;
            }
            else
            {
                if (IntTextConverter.MatchText(Settings.Default.Anonymouse, MainWindow4.LoadCachedString(881668393), 177, 157))
                {
                    downloadUrl = torrent.DownloadIsoHunt;
                }
                else
                {
                    // With neither stored setting value, the link depends on the attempt count.
                    // Attempts 0, 1 and 2 use DownloadIsoHuntAnon, and attempt 3 and later use
                    // DownloadIsoHunt.
                    downloadUrl = (attempt < 3) ? torrent.DownloadIsoHuntAnon : torrent.DownloadIsoHunt;
                }
            }
            try
            {
                using (WebClient client = new WebClient())
                {
                    IntSignConverter.SetCachePolicy(client, new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore), 414, 477);
                    (DoubleToStringConverter.GetMainWindow(SubscriptionEditWindow.GetApplication(608, 539), 449, 405) as MainWindow5).EnsureDefaultDownloadDirectory();
                    // The completion handler is attached before the download starts, so the
                    // completed event always reaches OnFileDownloadCompleted.
                    FileData.AddDownloadCompleted(client, new AsyncCompletedEventHandler(OnFileDownloadCompleted), 619, 539);
                    // The state carries the path, torrent, attempt count and completion flag to
                    // OnFileDownloadCompleted. FilePath and DownloadPath are both set to filePath.
                    RoverSearchInfo info = default(RoverSearchInfo);
                    info.FilePath = filePath;
                    info.Torrent = torrent;
                    info.Attempts = attempt;
                    info.IsUserInitiated = isUserInitiated;
                    info.DownloadPath = filePath;
                    // DownloadFileAsync returns at once, and its result arrives in
                    // OnFileDownloadCompleted. If downloadUrl is null, the Uri constructor throws
                    // and the catch below handles it.
                    client.DownloadFileAsync(new Uri(downloadUrl, UriKind.Absolute), filePath, info);
                }
            }
            catch (Exception ex)
            {
                // Only exceptions thrown while starting the download arrive here. Errors that
                // happen during the transfer arrive through the completed event instead.
                RetryDownload(torrent, ex, filePath, attempt, isUserInitiated);
            }
        }

        /// <summary>
        /// Returns null for a null title and an empty string for an empty one. Otherwise the result
        /// has the same length as the title.
        /// </summary>
        private static string ToFileNamePart(string title)
        {
            if (title == null)
            {
                return null;
            }
            char[] invalid = Path.GetInvalidFileNameChars();
            char[] chars = title.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Every character that Path.GetInvalidFileNameChars lists becomes an underscore.
                // For example, "a/b" becomes "a_b".
                if (Array.IndexOf(invalid, chars[i]) >= 0)
                {
                    chars[i] = '_';
                }
            }
            string part = new string(chars);
            // A name made only of dots is replaced with underscores of the same length, so ".."
            // becomes "__".
            if (part.Length > 0 && part.Trim('.').Length == 0)
            {
                part = new string('_', part.Length);
            }
            return part;
        }

        private static void OnFileDownloadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The user state is the RoverSearchInfo passed to DownloadFileAsync, so it holds the
            // path, torrent, attempt count and flag.
            RoverSearchInfo info = (RoverSearchInfo) AuthenticateClient.GetUserState(e, 655, 679);
            if (StatusView.GetError(e, 721, 695) != null)
            {
                // The attempt count is passed on unchanged, which leaves the decision to increase
                // it and retry to RetryDownload.
                RetryDownload(info.Torrent, StatusView.GetError(e, 688, 726), info.DownloadPath, info.Attempts, info.IsUserInitiated);
            }
            else
            {
                // With no error, the saved file at FilePath is opened, along with the original
                // flag and attempt count.
                OpenTorrentFile(info.Torrent, info.FilePath, info.IsUserInitiated, info.Attempts);
            }
        }
    }
}
