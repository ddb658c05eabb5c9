/*
 * Saves, loads and closes the window's rovers collection as an XML file, using XmlSerializer over
 * ObservableCollection<RoverData>; it also holds a validation message box and a server-variables
 * handler. Two application-wide flags, MainApplication.IsSavingRovers and IsLoadingRovers,
 * coordinate these paths: a save is skipped while either flag is set, and a load or close
 * requested during a save is recorded in hasPendingAction and related fields instead of running.
 * SaveRovers and SaveRoversAs lead into SaveRoversToFile, which either writes on the calling
 * thread or queues SaveRoversWorker with a snapshot of the collection. LoadRovers first saves the
 * current collection synchronously, then deserializes the new file and refills the collection in
 * place.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;
using TorrentRover;
using TorrentRover.Properties;
using TorrentRover.Services;

namespace Ui {
    public partial class MainWindow5 : Window {

        /// <summary>
        /// Builds one message from up to three visibility checks, on the enabled and active check
        /// boxes and then on the status and time text blocks, and appends a fallback string when
        /// none of them match.
        /// </summary>
        public void OnValidateClick(object sender, RoutedEventArgs e)
        {
            string message = string.Empty;
            if (AppUtilities.HasVisibleForeground(EnabledCheckBox))
                message = message + MainWindow4.LookupString(2046535846);
            if (AppUtilities.HasVisibleForeground(ActiveCheckBox))
                message = message + (message == string.Empty ? MainWindow4.LookupString(2046535849) : MainWindow4.DecodeString(1267225802));
            if (AppUtilities.HasVisibleTextBlockForeground(StatusText2) || AppUtilities.HasVisibleTextBlockForeground(TimeText))
                message = message + (message == string.Empty ? MainWindow4.LoadCachedString(881668420) : MainWindow4.LookupString(2046535848));
            if (string.IsNullOrEmpty(message))
                message += MainWindow4.LookupString(2046535851);
            MessageBox.Show(message, MainWindow4.LookupString(2046535850), MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        private void OnSetServerVarsClick(object sender, RoutedEventArgs e)
        {
            // Created on the first click only and reused on every later click.
            if (postSetServerVars == null)
                postSetServerVars = new PostSetServerVars(IgnoreFlag);
            SetServer(false, false, postSetServerVars);
        }

        /// <summary>
        /// Starting and then committing an edit on rover through the grid's IEditableCollectionView
        /// makes the view refresh that item.
        /// </summary>
        public void RefreshRoverRow(RoverData rover)
        {
            ((IEditableCollectionView)roversGrid.Items).EditItem(rover);
            ((IEditableCollectionView)roversGrid.Items).CommitEdit();
        }

        public void SaveRovers(bool synchronous)
        {
            // Error dialogs are off on this path, so failures are only passed to
            // SendExceptionReport.
            SaveRoversToFile(synchronous, false);
        }

        /// <summary>
        /// synchronous decides whether serialization runs on this thread or on a pool worker, and
        /// whether the user may be offered Save As; showErrors controls only the failure message
        /// boxes.
        /// </summary>
        public void SaveRoversToFile(bool synchronous, bool showErrors)
        {
            // Saving proceeds only while MainApplication.IsStartupComplete is true; otherwise the call
            // does nothing at all.
            if (!MainApplication.IsStartupComplete)
                return;
            string directory = AppUtilities.GetSafeDirectoryName(MainApplication.GetCurrentTrfPath());
            // Directory.CreateDirectory runs when this check on the directory returns false.
            if (!AuthenticateClient.PathExistsOrEmpty(directory, 79, 116))
                Directory.CreateDirectory(directory);
            string filename = MainApplication.GetCurrentTrfPath();
            // When the check on the file path returns true, nothing is written: a synchronous
            // caller is offered a Save As prompt with Yes as the default, and an asynchronous
            // caller returns silently.
            if (AuthenticateClient.PathExistsOrEmpty(filename, 886, 847)) {
                if (synchronous && MessageBox.Show(MainWindow4.DecodeString(1267225800), MainWindow4.LoadCachedString(881668443), MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                    SaveRoversAs(true, null);
                return;
            }
            // A save or load already in progress marks hasPendingAction and skips this save rather
            // than writing the file concurrently.
            if (MainApplication.IsSavingRovers || MainApplication.IsLoadingRovers) {
                hasPendingAction = true;
                return;
            }
            // An empty collection deletes any existing file rather than writing an empty list;
            // this return comes before IsSavingRovers is set, so the flag is untouched.
            if (rovers.Count < 1) {
                FileInfo oldFile = new FileInfo(filename);
                if (oldFile.Exists)
                    oldFile.Delete();
                return;
            }
            // IsSavingRovers acts as the busy flag. It is set after the read-only check, before the
            // worker is queued, and cleared at the end of the synchronous path or by
            // SaveRoversWorker.
            FileInfo file = new FileInfo(filename);
            // Clearing the read-only attribute lets StreamWriter open an existing file that was
            // marked read-only.
            if (file.Exists)
                file.IsReadOnly = false;
            MainApplication.IsSavingRovers = true;
            if (!synchronous) {
                WaitCallback callback = new WaitCallback(SaveRoversWorker);
                // The request carries a copy of the rovers collection taken here, so rovers added or
                // removed while the worker runs do not change the list it serializes.
                RoverSaveRequest request = default(RoverSaveRequest);
                request.roversCopy = new ObservableCollection<RoverData>(rovers);
                request.filename = filename;
                // showErrors carries the caller's choice to the worker thread.
                request.showErrors = showErrors;
                // The method returns right after queueing, and IsSavingRovers stays true until
                // SaveRoversWorker finishes.
                ThreadPool.QueueUserWorkItem(callback, request);
                return;
            }
            try {
                StreamWriter sw = new StreamWriter(filename);
                try {
                    XmlSerializer serializer = new XmlSerializer(typeof(ObservableCollection<RoverData>));
                    // Serialization errors are caught here so the writer is still closed, while
                    // errors opening the file fall to the outer catch; each catch sends a
                    // different report string, so the two failure points can be told apart.
                    serializer.Serialize(sw, rovers);
                }
                catch (Exception ex) {
                    if (showErrors)
                        MessageBox.Show("Due to an unforeseen error your torrents could not be saved.", "TorrentRover", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                    AppUtilities.SendExceptionReport(ex, MainWindow4.LoadCachedString(881668421), false);
                }
                sw.Close();
                sw.Close();
            }
            catch (Exception ex) {
                if (showErrors)
                    MessageBox.Show("Due to an unforeseen error your torrents could not be saved.", "TorrentRover", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                AppUtilities.SendExceptionReport(ex, MainWindow4.LoadCachedString(881668442), false);
            }
            // Both catches swallow their exceptions, so every synchronous path that set the flag
            // reaches this reset.
            MainApplication.IsSavingRovers = false;
        }

        /// <summary>
        /// Runs on a thread-pool thread and mirrors the synchronous path of SaveRoversToFile. It
        /// must clear IsSavingRovers on every path, or later saves and loads will keep being
        /// deferred.
        /// </summary>
        private void SaveRoversWorker(object state)
        {
            // state is the boxed RoverSaveRequest that SaveRoversToFile queued, and it is unboxed
            // again for each field read.
            bool showErrors = ((RoverSaveRequest)state).showErrors;
            try {
                StreamWriter sw = new StreamWriter(((RoverSaveRequest)state).filename);
                try {
                    XmlSerializer serializer = new XmlSerializer(typeof(ObservableCollection<RoverData>));
                    serializer.Serialize(sw, ((RoverSaveRequest)state).roversCopy);
                }
                catch (Exception ex) {
                    if (showErrors)
                        MessageBox.Show("Due to an unforeseen error your torrents could not be saved.", "TorrentRover", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                    AppUtilities.SendExceptionReport(ex, MainWindow4.LookupString(2046535852), false);
                }
                sw.Close();
                sw.Close();
            }
            catch (Exception ex) {
                if (showErrors)
                    MessageBox.Show("Due to an unforeseen error your torrents could not be saved.", "TorrentRover", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                // As in the synchronous path, the inner and outer catches send different report
                // strings.
                AppUtilities.SendExceptionReport(ex, MainWindow4.LookupString(2046535855), false);
            }
            MainApplication.IsSavingRovers = false;
        }

        private void LoadRovers(string filename, bool showErrors)
        {
            // A match with the lower-cased OpenTrfs setting stops the load with an instruction
            // message; the == comparison is ordinal, so filename matches only if it is already in
            // that exact case.
            if (TitleTextExtensions.ToLowerSafe(Settings.Default.OpenTrfs) == filename) {
                MessageBox.Show("Please close any open save or load dialog windows, click some place in the collection, then repeat this action.", "TorrentRover", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                return;
            }
            // When this check returns false the method returns without any message, even if
            // showErrors is true.
            if (!AuthenticateClient.PathExistsOrEmpty(filename, 444, 390))
                return;
            // While a save runs, the load is only recorded in loadPending and pendingLoadPath, and
            // hasPendingAction is set.
            if (MainApplication.IsSavingRovers) {
                hasPendingAction = true;
                this.loadPending = true;
                this.pendingLoadPath = filename;
                return;
            }
            // The current collection is written to its own file before being replaced; with
            // IsSavingRovers false here, this save runs on this thread and may still show a Save
            // As prompt.
            SaveRovers(true);
            // IsLoadingRovers blocks SaveRoversToFile while the collection is being replaced.
            // Every exit below resets it.
            MainApplication.IsLoadingRovers = true;
            ObservableCollection<RoverData> loaded = null;
            try {
                // FileMode.Open throws for a missing file, and that exception lands in the outer
                // catch.
                FileStream stream = new FileStream(filename, FileMode.Open);
                try {
                    XmlSerializer serializer = new XmlSerializer(typeof(ObservableCollection<RoverData>));
                    loaded = (ObservableCollection<RoverData>)serializer.Deserialize(stream);
                }
                catch (Exception ex) {
                    // When deserialization fails the collection is left unchanged. Unlike the
                    // outer catch, this path also records the current path, deactivates it with
                    // ActivateTrf(null) and calls EnsureDefaultTrfPath.
                    stream.Close();
                    stream.Dispose();
                    MainApplication.IsLoadingRovers = false;
                    AppUtilities.UpdateOpenTrfs(MainApplication.GetCurrentTrfPath());
                    MainApplication.ActivateTrf(null);
                    EnsureDefaultTrfPath();
                    AppUtilities.SendExceptionReport(ex, MainWindow4.LoadCachedString(881668441), false);
                    if (showErrors)
                        MessageBox.Show("Due to a problem with this file, we could not load it correctly. Please check the file to see if it exists or if it has been corrupted.", "TorrentRover", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                    return;
                }
                stream.Close();
                stream.Dispose();
            }
            catch (Exception ex) {
                if (showErrors)
                    MessageBox.Show("Due to a problem with this file, we could not load it correctly. Please check the file to see if it exists or if it has been corrupted.", "TorrentRover", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                AppUtilities.SendExceptionReport(ex, MainWindow4.LookupString(2046535824), false);
                MainApplication.IsLoadingRovers = false;
                return;
            }
            // The old path is recorded and filename is added and activated before the collection
            // is refilled, so once IsLoadingRovers is cleared, saves go to the new file.
            AppUtilities.UpdateOpenTrfs(MainApplication.GetCurrentTrfPath());
            AppUtilities.AppendOpenTrf(filename);
            MainApplication.ActivateTrf(filename);
            // Clearing and re-adding keeps the same ObservableCollection instance, so anything
            // bound to rovers stays attached to it.
            rovers.Clear();
            foreach (RoverData rover in loaded)
                rovers.Add(rover);
            AppUtilities.InitializeRoverSearches();
            AppUtilities.RefreshCounters();
            if (roversGrid.Items.Count < 1 && rovers != null) {
                if (rovers.Count > 1)
                    roverListBox.SelectedIndex = 0;
            }
            if (roversGrid.Items.Count > 0)
                roversGrid.SelectedIndex = 0;
            // The load flag is released before UpdateAllTorrents and ApplyVisibilitySettings, so
            // any save those calls start is not deferred by it.
            MainApplication.IsLoadingRovers = false;
            AppUtilities.UpdateAllTorrents();
            ApplyVisibilitySettings();
            AppUtilities.RefreshCounters();
        }

        public void SaveRoversAs(bool prompt, string filename)
        {
            string newPath = AppUtilities.PromptSaveFilePath(MainApplication.GetCurrentTrfPath(), null);
            // When CompareText on the chosen and current paths returns true, the chosen path
            // becomes the active file and is saved with error dialogs on; prompt is passed on as
            // the synchronous flag.
            if (Email2CompletedEventArgs.CompareText(newPath, MainApplication.GetCurrentTrfPath(), 1004, 952)) {
                AppUtilities.UpdateOpenTrfs(MainApplication.GetCurrentTrfPath());
                AppUtilities.AppendOpenTrf(newPath);
                MainApplication.ActivateTrf(newPath);
                SaveRoversToFile(prompt, true);
                return;
            }
            // Otherwise, with prompt true the user is asked whether to try again, and Yes calls
            // SaveRoversAs again, so each retry adds a stack frame until No is chosen.
            if (prompt && MessageBox.Show(MainWindow4.LoadCachedString(881668447), MainWindow4.LookupString(2046535827), MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                SaveRoversAs(true, null);
        }

        /// <summary>
        /// The close command is always enabled, and marking the query handled stops it from routing
        /// further.
        /// </summary>
        private void CanCloseRovers(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
            e.Handled = true;
        }

        /// <summary>
        /// Closes the current collection. While a save runs, the close is only recorded in
        /// hasPendingAction and closeCollectionPending.
        /// </summary>
        private void CloseRovers(object sender, ExecutedRoutedEventArgs e) {
            if (MainApplication.IsSavingRovers) {
                hasPendingAction = true;
                closeCollectionPending = true;
            }
            else {
                // With no usable path, the collection is saved through a Save As prompt; otherwise
                // it is saved in place. It is cleared afterwards, unless the prompt was cancelled.
                if (AuthenticateClient.PathExistsOrEmpty(MainApplication.GetCurrentTrfPath(), 602, 611))
                    SaveRoversAs(true, "TorrentRovers-Backup.trfs");
                else
                    SaveRovers(true);
                // The current path is read again after the save, since SaveRoversAs may have
                // changed or activated a different file.
                if (string.IsNullOrEmpty(MainApplication.GetCurrentTrfPath()))
                    return;
                rovers.Clear();
                AppUtilities.UpdateOpenTrfs(MainApplication.GetCurrentTrfPath());
                // ActivateTrf(null) followed by EnsureDefaultTrfPath is the same reset sequence
                // used by the load-failure path in LoadRovers.
                MainApplication.ActivateTrf(null);
                EnsureDefaultTrfPath();
                AppUtilities.RefreshCounters();
            }
            // The null check lets CloseRovers be called directly with null; the deferred branch
            // reaches this line too.
            if (e != null) {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Like CanCloseRovers, the open-file command is always enabled and the query is marked
        /// handled.
        /// </summary>
        private void CanOpenRoverFile(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
            e.Handled = true;
        }
    }
}
