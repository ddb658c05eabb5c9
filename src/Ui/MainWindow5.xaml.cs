/*
 * Handles the result of an asynchronous download check, applies the '+'-separated values it
 * returns, and keeps a few status controls' colors and button visibility in step with their text.
 * OnDownloadCheckCompleted sends a successful result to ApplyServerVars, re-queues the request for
 * certain error messages while the AsyncVars pass count is below 2, and otherwise hands off to
 * ReportCheckResult. The success and failure paths pass a bool to the caller's callback through
 * the application dispatcher, except where they return early. The remaining members are UI refresh
 * helpers and small date and integer comparisons.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using TorrentRover.Services;

namespace Ui
{
    public partial class MainWindow5 : Window, IComponentConnector, IStyleConnector
    {
        /// <summary>
        /// Stores the event args and this window on a DownloadCheckHandler so that a re-queued
        /// request can complete through that handler's HandleDownloadCheckCompleted.
        /// </summary>
        private void OnDownloadCheckCompleted(object sender, DownloadCheckCompletedEventArgs e)
        {
            DownloadCheckHandler handler = new DownloadCheckHandler();
            handler.checkArgs = e;
            handler.owner = this;

            // If the main window is no longer a MainWindow5, nothing further runs and the callback
            // is never invoked.
            if (!(Application.Current.MainWindow is MainWindow5)) return;

            if (handler.checkArgs.Error == null)
            {
                // UserState must be an AsyncVars, because the cast throws for any other object.
                AsyncVars async = (AsyncVars)handler.checkArgs.UserState;
                ApplyServerVars(handler.checkArgs.Result, async.IsStartup, async.Callback);
                return;
            }

            string message = handler.checkArgs.Error.Message;
            // Only these four exact error messages count as retryable; any other error goes
            // straight to reporting.
            if (message == MainWindow4.DecodeString(1267225846)
                || message == MainWindow4.LookupString(2046535871)
                || message == MainWindow4.LoadCachedString(881668425)
                || message == MainWindow4.DecodeString(1267225845))
            {
                AsyncVars asyncVars = (AsyncVars)handler.checkArgs.UserState;
                // Retries happen only while Pass is below 2, so passes 0 and 1 re-queue the
                // request and pass 2 falls through to the report below.
                if (asyncVars.Pass < 2)
                {
                    AppUtilities.QueuePostGet(MainWindow4.DecodeString(1267225843), new AppUtilities.PostGetSource(handler.HandleDownloadCheckCompleted), false);
                    return;
                }
            }

            ReportCheckResult(handler.checkArgs);
        }


        /// <summary>
        /// Expects failed args with a non-null Error, as passed from OnDownloadCheckCompleted.
        /// </summary>
        private void ReportCheckResult(DownloadCheckCompletedEventArgs e)
        {
            if (!(Application.Current.MainWindow is MainWindow5)) return;

            string message = e.Error.Message;
            // Only the matching messages are sent to ReportException, but every error still sets
            // the offline status and calls back with false.
            if (message == MainWindow4.LoadCachedString(881668535)
                || message == MainWindow4.LookupString(2046535871)
                || message == MainWindow4.DecodeString(1267225847)
                || e.Error.Message.Contains(MainWindow4.LoadCachedString(881668427)))
            {
                AppUtilities.ReportException(e.Error, MainWindow4.LoadCachedString(881668431));
            }

            AppUtilities.SetStatusOffline();
            AsyncVars async = (AsyncVars)e.UserState;
            // The callback is queued on the dispatcher rather than called directly, so it runs on
            // the UI thread.
            Application.Current.Dispatcher.BeginInvoke(async.Callback, new object[] { false });
        }


        public void ApplyServerVars(string response, bool isStartup, PostSetServerVars callback)
        {
            SettingsLoader loader = new SettingsLoader();
            loader.owner = this;

            string data = AppUtilities.ReadProtectedValue(response);
            // When this check returns true the method exits without invoking the callback.
            if (AuthenticateClient.PathExistsOrEmpty(data, 206, 247)) return;

            loader.values = data.Split(new char[] { '+' });

            // A payload with fewer than 11 fields is reported together with the client signature
            // and the raw data, and the callback receives false.
            if (loader.values == null || loader.values.Length < 11)
            {
                AppUtilities.ReportException(null, MainWindow4.DecodeString(1267225842), MainWindow4.LoadCachedString(881668428) + AppUtilities.BuildClientSignature() + MainWindow4.DecodeString(1267225841) + data);
                Application.Current.Dispatcher.BeginInvoke(callback, new object[] { false });
                return;
            }

            // bool.Parse throws FormatException unless the first field reads True or False,
            // ignoring case and surrounding whitespace.
            bool result = bool.Parse(loader.values[0]);

            if (!(Application.Current.MainWindow is MainWindow5)) return;

            // LoadSettings is queued ahead of the callback, and the dispatcher runs same-priority
            // items in order, so the settings are loaded before the callback sees the result.
            Application.Current.Dispatcher.BeginInvoke(new Action(loader.LoadSettings), new object[0]);
            Application.Current.Dispatcher.BeginInvoke(callback, new object[] { result });
        }


        public void UpdateButtonVisibility()
        {
            // The buttons appear if any of the four controls passes its foreground check, or if
            // all three colors match a fixed combination; these three controls must use a
            // SolidColorBrush, or the Color access throws.
            bool show = AppUtilities.HasVisibleForeground(EnabledCheckBox)
                || AppUtilities.HasVisibleForeground(ActiveCheckBox)
                || AppUtilities.HasVisibleTextBlockForeground(StatusText2)
                || AppUtilities.HasVisibleTextBlockForeground(TimeText)
                || ((ActiveCheckBox.Foreground as SolidColorBrush).Color == IntTextConverter.PickColor(412, 454)
                    && (StatusText2.Foreground as SolidColorBrush).Color == IntTextConverter.PickColor(481, 443)
                    && (TimeText.Foreground as SolidColorBrush).Color == Colors.Black);

            if (show)
            {
                detailsButton.Visibility = Visibility.Visible;
                retryButton.Visibility = Visibility.Visible;
                return;
            }
            detailsButton.Visibility = Visibility.Collapsed;
            retryButton.Visibility = Visibility.Collapsed;
        }


        public void UpdateSpinner()
        {
            // The spinner follows IsUpdateAvailable, and its storyboard is started when the
            // spinner is shown and stopped when it is hidden.
            spinnerPath.Visibility = AppUtilities.IsUpdateAvailable() ? Visibility.Visible : Visibility.Collapsed;
            if (spinnerPath.Visibility == Visibility.Visible)
            {
                (spinnerButton.Resources[MainWindow4.LookupString(2046535870)] as Storyboard).Begin();
                return;
            }
            (spinnerButton.Resources[MainWindow4.DecodeString(1267225840)] as Storyboard).Stop();
        }


        /// <summary>
        /// Returns true only for a date strictly after the local current time: a date one second
        /// ahead gives a positive difference and true, a date equal to now gives zero and false,
        /// and an unset date gives false.
        /// </summary>
        public static bool IsRecentDate(DateTime date)
        {
            if (date == default(DateTime) || date == DateTime.MinValue) return false;
            if (date - DateTime.Now > TimeSpan.Zero) return true;
            return false;
        }


        /// <summary>
        /// True while start plus window is still ahead of now; a start ten minutes ago with a
        /// fifteen-minute window leaves five minutes and gives true. Adding a window that passes
        /// the DateTime range throws ArgumentOutOfRangeException.
        /// </summary>
        public static bool IsWithinWindow(DateTime start, TimeSpan window)
        {
            if (start == default(DateTime) || start == DateTime.MinValue) return false;
            if (window == default(TimeSpan) || window == TimeSpan.MinValue) return false;
            if (start + window - DateTime.Now > TimeSpan.Zero) return true;
            return false;
        }


        public static bool IsGreaterThan(int value, int threshold)
        {
            // Compared directly: a subtraction could overflow for values far apart, for example
            // int.MinValue against a positive threshold, which would flip the result.
            if (value > threshold) return true;
            return false;
        }


        /// <summary>
        /// One status value selects one label text, and every other status selects the other text.
        /// </summary>
        public void SetStatusText(string status)
        {
            if (status == MainWindow4.LoadCachedString(881668429))
            {
                optionsLabelText5.Text = MainWindow4.LoadCachedString(881668418);
                return;
            }
            optionsLabelText5.Text = MainWindow4.LookupString(2046535841);
        }


        /// <summary>
        /// Colors depend on which of three label texts is showing, then on the two status texts;
        /// any other label text leaves the colors unchanged.
        /// </summary>
        public void UpdateStatusColors()
        {
            if (optionsLabelText5.Text == MainWindow4.LookupString(2046535840))
            {
                // In this state, when both texts match these values, a fixed pair of status colors
                // replaces the per-field choice below.
                if (StatusText2.Text == MainWindow4.DecodeString(1267225807) && TimeText.Text == MainWindow4.LoadCachedString(881668419))
                {
                    StatusText2.Foreground = new SolidColorBrush(SearchWindow.GetStatusColor(780, 847));
                    TimeText.Foreground = new SolidColorBrush(SearchWindow.GetStatusColor(604, 543));
                    return;
                }

                if (StatusText2.Text == MainWindow4.LoadCachedString(881668416))
                    StatusText2.Foreground = new SolidColorBrush(SearchWindow.GetStatusColor(241, 181));
                else
                    StatusText2.Foreground = new SolidColorBrush(IntTextConverter.PickColor(880, 810));

                if (TimeText.Text == MainWindow4.DecodeString(1267225806))
                    TimeText.Foreground = new SolidColorBrush(SearchWindow.GetStatusColor(824, 892));
                else
                    TimeText.Foreground = new SolidColorBrush(IntTextConverter.PickColor(32, 122));
                return;
            }

            if (optionsLabelText5.Text == MainWindow4.LookupString(2046535841))
            {
                // Both texts must differ from their values for the green pair; otherwise each
                // field is colored on its own, red for its flagged text and black for anything
                // else.
                if (StatusText2.Text != MainWindow4.DecodeString(1267225807) && TimeText.Text != MainWindow4.LoadCachedString(881668419))
                {
                    StatusText2.Foreground = new SolidColorBrush(Colors.Green);
                    TimeText.Foreground = new SolidColorBrush(Colors.Green);
                    return;
                }

                if (StatusText2.Text == MainWindow4.LoadCachedString(881668416))
                    StatusText2.Foreground = new SolidColorBrush(Colors.Red);
                else
                    StatusText2.Foreground = new SolidColorBrush(Colors.Black);

                if (TimeText.Text == MainWindow4.DecodeString(1267225806))
                    TimeText.Foreground = new SolidColorBrush(Colors.Red);
                else
                    TimeText.Foreground = new SolidColorBrush(Colors.Black);
                return;
            }

            // In this state both fields turn green whatever their text.
            if (optionsLabelText5.Text == MainWindow4.LookupString(2046535806))
            {
                StatusText2.Foreground = new SolidColorBrush(Colors.Green);
                TimeText.Foreground = new SolidColorBrush(Colors.Green);
            }
        }
    }
}
