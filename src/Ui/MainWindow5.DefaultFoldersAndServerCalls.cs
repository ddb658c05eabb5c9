/*
 * Picks default storage locations under the user's Personal folder and fetches configuration from
 * a remote client, as part of the main window. The two Ensure methods each check the current
 * setting, create a folder when needed and store the result, either as the active tracked file or
 * as the DownloadDirectory setting. The server methods share one shape: a public entry starts at
 * pass 1, the async method stores the callback and pass in a user-state object and starts a call
 * on a new AuthenticateClient, and the completion handler applies the result, hands certain
 * failures to AppUtilities.QueuePostGet while pass is below 2, or goes to an error handler. When
 * the main window is not a MainWindow5, these methods return without starting anything or calling
 * back.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Markup;
using TorrentRover;
using TorrentRover.Services;

namespace Ui
{
    public partial class MainWindow5 : Window, IComponentConnector, IStyleConnector
    {
        /// <summary>
        /// Makes sure there is a current tracked file, with three outcomes: build a default under
        /// the Personal folder and activate it silently, change nothing, or build a second default
        /// and tell the user with a message box.
        /// </summary>
        public void EnsureDefaultTrfPath()
        {
            string path;
            // When this check on the current path passes, the default folder is prepared and a
            // default file is activated with no message box.
            if (AuthenticateClient.PathExistsOrEmpty(MainApplication.GetCurrentTrfPath(), 311, 270))
            {
                path = AuthenticateClient.ConcatStrings(RecoverSubscription.GetSpecialFolderPath(Environment.SpecialFolder.Personal, 767, 664), MainWindow4.DecodeString(1267225853), 923, 985);
                // The folder is created only when the same check fails for it, so an existing
                // folder is left alone.
                if (!AuthenticateClient.PathExistsOrEmpty(path, 768, 827))
                {
                    CommentControl.EnsureDirectory(path, 335, 362);
                }
                // The path goes through ResolveTrackedPath with 2 as its second argument, and the
                // next line reads it back from MainApplication, so the open-file list gets the
                // path as MainApplication holds it rather than the raw concatenation.
                MainApplication.ActivateTrf(AppUtilities.ResolveTrackedPath(AuthenticateClient.ConcatStrings(RecoverSubscription.GetSpecialFolderPath(Environment.SpecialFolder.Personal, 321, 294), MainWindow4.LoadCachedString(881668529), 279, 341), 2));
                AppUtilities.AppendOpenTrf(MainApplication.GetCurrentTrfPath());
                return;
            }
            // Reached only when the first check failed; if this check on the same current path
            // passes, the method ends with nothing changed.
            if (AuthenticateClient.PathExistsOrEmpty(MainApplication.GetCurrentTrfPath(), 913, 939))
            {
                return;
            }
            // Built by plain concatenation rather than Path.Combine, so any separator between the
            // folder and the suffix must come from the looked-up string.
            string folder = RecoverSubscription.GetSpecialFolderPath(Environment.SpecialFolder.Personal, 699, 732) + MainWindow4.LookupString(2046535861);
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            MainApplication.ActivateTrf(AppUtilities.ResolveTrackedPath(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + MainWindow4.DecodeString(1267225852), 2));
            AppUtilities.AppendOpenTrf(MainApplication.GetCurrentTrfPath());
            // Unlike the first branch, this one informs the user with a message box after the file
            // is activated.
            MessageBox.Show(MainWindow4.LookupString(2046535860), MainWindow4.DecodeString(1267225851), MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        /// <summary>
        /// Same two-branch pattern as EnsureDefaultTrfPath, but the result is stored in the
        /// DownloadDirectory setting.
        /// </summary>
        public void EnsureDefaultDownloadDirectory()
        {
            string path;
            // The first branch stores the folder without any message; the second branch below also
            // informs the user.
            if (AuthenticateClient.PathExistsOrEmpty(TorrentRover.Properties.Settings.Default.DownloadDirectory, 84, 109))
            {
                path = AuthenticateClient.ConcatStrings(RecoverSubscription.GetSpecialFolderPath(Environment.SpecialFolder.Personal, 901, 994), MainWindow4.DecodeString(1267225850), 705, 643);
                if (!AuthenticateClient.PathExistsOrEmpty(path, 932, 927))
                {
                    CommentControl.EnsureDirectory(path, 773, 800);
                }
                // Stored even when the folder already existed, so in this branch the setting
                // always ends up pointing at this default.
                TorrentRover.Properties.Settings.Default.DownloadDirectory = path;
                // Saved through DateTimeConverter.SaveSettings here, while the other branch calls
                // Save on the settings object directly.
                DateTimeConverter.SaveSettings(TorrentRover.Properties.Settings.Default, 776, 887);
                return;
            }
            if (AuthenticateClient.PathExistsOrEmpty(TorrentRover.Properties.Settings.Default.DownloadDirectory, 114, 73))
            {
                return;
            }
            string folder = RecoverSubscription.GetSpecialFolderPath(Environment.SpecialFolder.Personal, 250, 157) + MainWindow4.LoadCachedString(881668534);
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            TorrentRover.Properties.Settings.Default.DownloadDirectory = folder;
            // Persisted before the message box, which blocks until the user closes it.
            TorrentRover.Properties.Settings.Default.Save();
            MessageBox.Show(MainWindow4.LookupString(2046535863), MainWindow4.DecodeString(1267225849), MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        /// <summary>
        /// Always starts at pass 1, which passes the Pass below 2 check in OnRegexesLoaded, so a
        /// matching failure on this first call is handed off instead of reported.
        /// </summary>
        public void LoadRegexes(PostSetIHRegexes callback)
        {
            this.LoadRegexesAsync(callback, 1);
        }

        public void LoadRegexesAsync(PostSetIHRegexes callback, int pass)
        {
            SetIHRegexesVars vars;
            AuthenticateClient client;
            // If the main window is not a MainWindow5, no call starts and the callback is never
            // invoked.
            if (DoubleToStringConverter.GetMainWindow(SubscriptionEditWindow.GetApplication(921, 994), 834, 790) is MainWindow5)
            {
                // The callback and pass travel as the call's user state, so OnRegexesLoaded and
                // HandleRegexesError can recover them from the event args.
                vars = new SetIHRegexesVars();
                vars.Callback = callback;
                vars.Pass = pass;
                client = new AuthenticateClient();
                try
                {
                    // The handler is attached before the call starts so the completion event
                    // cannot be missed.
                    client.GetIHRegexesCompleted += new EventHandler<GetIHRegexesCompletedEventArgs>(this.OnRegexesLoaded);
                    client.GetIHRegexesAsync(vars);
                }
                catch (Exception)
                {
                    // A failure to start the call marks the status offline and still queues the
                    // callback, with no arguments, so the caller carries on.
                    AppUtilities.SetStatusOffline();
                    SubscriptionEditWindow.GetApplication(612, 543).Dispatcher.BeginInvoke(callback, new object[0]);
                }
            }
        }

        /// <summary>
        /// A result without error is applied at once; an error whose message matches one of four
        /// looked-up texts is handed to QueuePostGet with the handler object's method while Pass is
        /// below 2; any other error, or a match at pass 2 or later, goes to HandleRegexesError.
        /// </summary>
        private void OnRegexesLoaded(object sender, GetIHRegexesCompletedEventArgs e)
        {
            // The handler object carries the event args and this window so the queued method can
            // reach both later.
            IHRegexesCompletedHandler handler = new IHRegexesCompletedHandler();
            handler.regexArgs = e;
            handler.owner = this;
            if (!(DoubleToStringConverter.GetMainWindow(SubscriptionEditWindow.GetApplication(893, 774), 36, 112) is MainWindow5))
            {
                return;
            }
            if (StatusView.GetError(handler.regexArgs, 81, 55) == null)
            {
                string result = handler.regexArgs.Result;
                SetIHRegexesVars resultVars = (SetIHRegexesVars) handler.regexArgs.UserState;
                this.ApplyRegexes(result, resultVars.Callback);
                return;
            }
            if (IntTextConverter.MatchText(PaymentOption.GetExceptionMessage(StatusView.GetError(handler.regexArgs, 652, 746), 943, 971), MainWindow4.LoadCachedString(881668535), 961, 1007)
                || IntTextConverter.MatchText(PaymentOption.GetExceptionMessage(StatusView.GetError(handler.regexArgs, 795, 893), 646, 738), MainWindow4.DecodeString(1267225848), 811, 773)
                || IntTextConverter.MatchText(PaymentOption.GetExceptionMessage(StatusView.GetError(handler.regexArgs, 561, 599), 834, 806), MainWindow4.LookupString(2046535862), 146, 188)
                || PaymentOption.GetExceptionMessage(StatusView.GetError(handler.regexArgs, 578, 548), 915, 1015).Contains(MainWindow4.LoadCachedString(881668427)))
            {
                SetIHRegexesVars vars = (SetIHRegexesVars) handler.regexArgs.UserState;
                // A call made with pass 2 or more skips the hand-off and falls through to
                // HandleRegexesError.
                if (vars.Pass < 2)
                {
                    AppUtilities.QueuePostGet(MainWindow4.LoadCachedString(881668424), new AppUtilities.PostGetSource(handler.HandleIHRegexesCompleted), false);
                    return;
                }
            }
            this.HandleRegexesError(handler.regexArgs);
        }

        /// <summary>
        /// Shared error path: after the main-window check it reports the exception only for certain
        /// messages, but always marks the status offline and queues the callback so waiting code
        /// still runs.
        /// </summary>
        public void HandleRegexesError(GetIHRegexesCompletedEventArgs e)
        {
            SetIHRegexesVars UserState;
            if (!(DoubleToStringConverter.GetMainWindow(SubscriptionEditWindow.GetApplication(635, 512), 424, 508) is MainWindow5))
            {
                return;
            }
            // The first three tests read the message through the helper chain, the last reads
            // e.Error.Message directly; any match sends the error to ReportException.
            if (IntTextConverter.MatchText(PaymentOption.GetExceptionMessage(StatusView.GetError(e, 286, 376), 72, 44), MainWindow4.LookupString(2046535867), 163, 141)
                || IntTextConverter.MatchText(PaymentOption.GetExceptionMessage(StatusView.GetError(e, 113, 23), 444, 472), MainWindow4.DecodeString(1267225848), 354, 332)
                || PaymentOption.GetExceptionMessage(StatusView.GetError(e, 475, 445), 43, 79).Contains(MainWindow4.LoadCachedString(881668425))
                || e.Error.Message.Contains(MainWindow4.LookupString(2046535866)))
            {
                AppUtilities.ReportException(e.Error, MainWindow4.LookupString(2046535869));
            }
            AppUtilities.SetStatusOffline();
            UserState = (SetIHRegexesVars) e.UserState;
            Application.Current.Dispatcher.BeginInvoke(UserState.Callback, new object[0]);
        }

        /// <summary>
        /// Splits the server text on '~' and assigns fields 0 to 4, in order, to the
        /// search-results, comments, title, trackers and files patterns, each after
        /// ReadProtectedValue.
        /// </summary>
        public void ApplyRegexes(string text, PostSetIHRegexes callback)
        {
            char[] separator = new char[] { '~' };
            string[] fields = AppStartupCompletedEventArgs.SplitText(text, separator, 433, 487);
            // Fewer than five fields makes the array indexing throw IndexOutOfRangeException
            // before the callback is queued; extra fields are ignored.
            MainApplication.SearchResultsRegex = AppUtilities.ReadProtectedValue(fields[0]);
            MainApplication.CommentsRegex = AppUtilities.ReadProtectedValue(fields[1]);
            MainApplication.TorrentTitleRegex = AppUtilities.ReadProtectedValue(fields[2]);
            MainApplication.TrackersRegex = AppUtilities.ReadProtectedValue(fields[3]);
            MainApplication.FilesRegex = AppUtilities.ReadProtectedValue(fields[4]);
            // Queued with BeginInvoke rather than called, so the callback runs on the dispatcher
            // thread after this method returns.
            MainWindow2.GetDispatcher(SubscriptionEditWindow.GetApplication(88, 35), 975, 938).BeginInvoke(callback, new object[0]);
        }

        /// <summary>
        /// Same pass-1 entry as LoadRegexes; download selects which of two server calls is made.
        /// </summary>
        public void SetServer(bool download, bool isStartup, PostSetServerVars callback)
        {
            this.SetServerAsync(download, isStartup, callback, 1);
        }

        public void SetServerAsync(bool download, bool isStartup, PostSetServerVars callback, int pass)
        {
            string bundleName;
            string addonFeatureSelection;
            AsyncVars avars;
            AuthenticateClient client;
            if (!(DoubleToStringConverter.GetMainWindow(SubscriptionEditWindow.GetApplication(438, 461), 559, 635) is MainWindow5))
            {
                return;
            }
            // AsyncVars carries both flags, the callback and the pass to the completion handlers
            // as user state.
            avars = new AsyncVars { Download = download, IsStartup = isStartup, Callback = callback, Pass = pass };
            client = new AuthenticateClient();
            try
            {
                if (download)
                {
                    client.DownloadCheckCompleted += new EventHandler<DownloadCheckCompletedEventArgs>(this.OnDownloadCheckCompleted);
                    bundleName = AppUtilities.BuildClientSignature();
                    // The value sent is the client signature passed through BuildProtectedValue.
                    bundleName = AppUtilities.BuildProtectedValue(AppUtilities.BuildClientSignature());
                    client.DownloadCheckAsync(bundleName, avars);
                }
                else
                {
                    // Without download, the startup call is made and completes in
                    // OnAppStartupCompleted.
                    client.AppStartupCompleted += new EventHandler<AppStartupCompletedEventArgs>(this.OnAppStartupCompleted);
                    addonFeatureSelection = AppUtilities.BuildClientSignature();
                    addonFeatureSelection = AppUtilities.BuildProtectedValue(AppUtilities.BuildClientSignature());
                    client.AppStartupAsync(addonFeatureSelection, avars);
                }
            }
            catch (Exception)
            {
                // If starting either call throws, the status goes offline and the callback
                // receives false.
                AppUtilities.SetStatusOffline();
                MainWindow2.GetDispatcher(SubscriptionEditWindow.GetApplication(502, 397), 903, 994).BeginInvoke(callback, new object[] { false });
            }
        }

        /// <summary>
        /// Mirrors OnRegexesLoaded for the startup call: success goes to ApplyServerVars with the
        /// IsStartup flag and callback, one of four matching error messages below pass 2 is handed
        /// to QueuePostGet, and everything else reaches HandleAppStartupError.
        /// </summary>
        private void OnAppStartupCompleted(object sender, AppStartupCompletedEventArgs e)
        {
            AppStartupHandler handler = new AppStartupHandler();
            handler.startupArgs = e;
            handler.owner = this;
            if (!(DoubleToStringConverter.GetMainWindow(SubscriptionEditWindow.GetApplication(929, 986), 957, 1001) is MainWindow5))
            {
                return;
            }
            if (StatusView.GetError(handler.startupArgs, 310, 336) == null)
            {
                string result = handler.startupArgs.Result;
                AsyncVars resultVars = (AsyncVars) handler.startupArgs.UserState;
                this.ApplyServerVars(result, resultVars.IsStartup, resultVars.Callback);
                return;
            }
            if (IntTextConverter.MatchText(PaymentOption.GetExceptionMessage(StatusView.GetError(handler.startupArgs, 8, 110), 731, 703), MainWindow4.LookupString(2046535867), 247, 217)
                || IntTextConverter.MatchText(PaymentOption.GetExceptionMessage(StatusView.GetError(handler.startupArgs, 462, 424), 383, 283), MainWindow4.LoadCachedString(881668430), 398, 416)
                || IntTextConverter.MatchText(PaymentOption.GetExceptionMessage(StatusView.GetError(handler.startupArgs, 549, 579), 657, 757), MainWindow4.DecodeString(1267225847), 101, 75)
                || IntTextConverter.MatchText(PaymentOption.GetExceptionMessage(StatusView.GetError(handler.startupArgs, 138, 236), 273, 373), MainWindow4.LookupString(2046535866), 755, 733))
            {
                AsyncVars vars = (AsyncVars) handler.startupArgs.UserState;
                if (vars.Pass < 2)
                {
                    AppUtilities.QueuePostGet(MainWindow4.LookupString(2046535868), new AppUtilities.PostGetSource(handler.HandleAppStartupCompleted), false);
                    return;
                }
            }
            this.HandleAppStartupError(handler.startupArgs);
        }

        /// <summary>
        /// After the main-window check, reports the exception for certain messages, then marks the
        /// status offline and queues the callback with false so the caller receives a failure flag.
        /// </summary>
        private void HandleAppStartupError(AppStartupCompletedEventArgs e)
        {
            AsyncVars UserState;
            object[] args;
            if (!(DoubleToStringConverter.GetMainWindow(SubscriptionEditWindow.GetApplication(126, 5), 16, 68) is MainWindow5))
            {
                return;
            }
            if (IntTextConverter.MatchText(PaymentOption.GetExceptionMessage(StatusView.GetError(e, 137, 239), 352, 260), MainWindow4.DecodeString(1267225846), 851, 893)
                || IntTextConverter.MatchText(PaymentOption.GetExceptionMessage(StatusView.GetError(e, 178, 212), 757, 657), MainWindow4.LoadCachedString(881668430), 720, 766)
                || IntTextConverter.MatchText(PaymentOption.GetExceptionMessage(StatusView.GetError(e, 167, 193), 538, 638), MainWindow4.LookupString(2046535862), 584, 614)
                || e.Error.Message.Contains(MainWindow4.DecodeString(1267225845)))
            {
                AppUtilities.ReportException(e.Error, MainWindow4.DecodeString(1267225844));
            }
            AppUtilities.SetStatusOffline();
            UserState = (AsyncVars) e.UserState;
            args = new object[] { false };
            Application.Current.Dispatcher.BeginInvoke(UserState.Callback, args);
        }
    }
}
