/*
 * Runs the main window's list-file and rover commands: opening a list file, importing rover lists
 * from XML, saving, saving as, exiting, and opening edit windows for new or selected rovers. Each
 * command has an execute handler, and most have a CanExecute handler that sets CanExecute and
 * marks the event handled. Save, save as, exit and new rover are always enabled; the others depend
 * on roversGrid, the rovers collection or the grid's selection. Open and import set up an
 * OpenFileDialog whose starting values come from the current list path, the personal folder or the
 * program's directory. Import appends deserialized rovers to the shared rovers collection while
 * MainApplication.IsLoadingRovers is raised, and saves only if the count changed.
 */
#pragma warning disable 1591

namespace Ui {
    
    public partial class MainWindow5 : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        /// <summary>
        /// Lets the user pick one list file and passes it to LoadRovers. An
        /// UnauthorizedAccessException from loading is shown as a message; any other exception from
        /// LoadRovers leaves this handler.
        /// </summary>
        private void OpenRoverFile(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
            // This branch runs when PathExistsOrEmpty is false for the current path and true for
            // that path's directory. It then splits the current path at the last place a decoded
            // string occurs.
            if (!TorrentRover.Services.AuthenticateClient.PathExistsOrEmpty(global::Ui.MainApplication.GetCurrentTrfPath(), 778, 819)
                && TorrentRover.Services.AuthenticateClient.PathExistsOrEmpty(global::Ui.AppUtilities.GetSafeDirectoryName(global::Ui.MainApplication.GetCurrentTrfPath()), 318, 261)) {
                global::Ui.PaymentWindow.SetDialogProperty(dialog, global::Ui.NullableBoolToVisibilityConverter.ExtractSubstring(global::Ui.MainApplication.GetCurrentTrfPath(), 0, global::Ui.CommentControl.IndexOfLast(global::Ui.MainApplication.GetCurrentTrfPath(), global::Ui.MainWindow4.DecodeString(1267225794), 854, 846), 741, 727), 414, 443);
                global::Ui.PaymentWindow.SetDialogProperty(dialog, global::Ui.ResourceStrings.GetSubstring(global::Ui.MainApplication.GetCurrentTrfPath(), global::Ui.CommentControl.IndexOfLast(global::Ui.MainApplication.GetCurrentTrfPath(), global::Ui.MainWindow4.LookupString(2046535826), 737, 761) + 1, 858, 771), 339, 373);
            } else if (TorrentRover.Services.AuthenticateClient.PathExistsOrEmpty(TorrentRover.Services.AuthenticateClient.ConcatStrings(TorrentRover.RecoverSubscription.GetSpecialFolderPath(System.Environment.SpecialFolder.Personal, 498, 405), global::Ui.MainWindow4.LookupString(2046535861), 233, 171), 454, 509)) {
                global::Ui.PaymentWindow.SetDialogProperty(dialog, TorrentRover.Services.AuthenticateClient.ConcatStrings(TorrentRover.RecoverSubscription.GetSpecialFolderPath(System.Environment.SpecialFolder.Personal, 9, 110), global::Ui.MainWindow4.LookupString(2046535861), 734, 668), 730, 767);
            } else {
                global::Ui.PaymentWindow.SetDialogProperty(dialog, TorrentRover.RecoverSubscription.GetSpecialFolderPath(System.Environment.SpecialFolder.Personal, 54, 81), 321, 356);
            }
            TorrentRover.Services.EmailCompletedEventArgs.SetAutoUpgradeEnabled(dialog, true, 238, 222);
            global::Ui.SettingsWindow.SetShowHelp(dialog, false, 753, 753);
            TorrentRover.Services.DownloadCheckCompletedEventArgs.SetFileFilter(dialog, global::Ui.MainWindow4.DecodeString(1267225793), 136, 136);
            // Only one file can be picked, so dialog.FileName is the whole choice.
            dialog.Multiselect = false;
            dialog.Title = global::Ui.MainWindow4.DecodeString(1267225792);
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                // Picking a list that is already open asks for confirmation; on yes the dialog is
                // shown again through a recursive call, which loads the file picked there.
                if (TorrentRover.Properties.Settings.Default.OpenTrfs.Contains(dialog.FileName)) {
                    // Any answer other than Yes returns without setting e.Handled.
                    if (System.Windows.MessageBox.Show(global::Ui.MainWindow4.DecodeString(1267225823), global::Ui.MainWindow4.LoadCachedString(881668444), System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.Yes) != System.Windows.MessageBoxResult.Yes) {
                        return;
                    }
                    // The nested call shows a fresh dialog and sets e.Handled itself unless it
                    // also returns early. Each repeated pick of an open list adds one more level
                    // of recursion.
                    OpenRoverFile(sender, e);
                    return;
                }
                try {
                    LoadRovers(dialog.FileName, true);
                } catch (System.UnauthorizedAccessException) {
                    System.Windows.MessageBox.Show(global::Ui.MainWindow4.LookupString(2046535829), global::Ui.MainWindow4.DecodeString(1267225822), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.OK);
                }
            }
            // This is reached after a cancel, a successful load or a handled access error.
            e.Handled = true;
        }
        
        /// <summary>
        /// The command is enabled only when the grid exists, the rovers collection is not null and
        /// it holds at least one rover. With zero rovers it is disabled.
        /// </summary>
        private void CanExecuteWhenRoversLoaded(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
            if (roversGrid != null && rovers != null && rovers.Count >= 1) {
                TorrentRover.Services.AppStartupCompletedEventArgs.SetCanExecute(e, true, 18, 106);
            } else {
                TorrentRover.Services.AppStartupCompletedEventArgs.SetCanExecute(e, false, 726, 686);
            }
            e.Handled = true;
        }
        
        private void ImportRoverFiles(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            // The early return runs when the first call is true or the second is false. It shows a
            // message and skips the dialog without setting e.Handled.
            if (TorrentRover.Services.AuthenticateClient.PathExistsOrEmpty(global::Ui.MainApplication.GetCurrentTrfPath(), 913, 936)
                || !TorrentRover.Services.AuthenticateClient.PathExistsOrEmpty(global::Ui.MainApplication.GetCurrentTrfPath(), 709, 767)) {
                TorrentRover.CommentData.ShowMessage(global::Ui.MainWindow4.DecodeString(1267225821), global::Ui.MainWindow4.LoadCachedString(881668445), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation, 125, 118);
                return;
            }
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
            // If PathExistsOrEmpty is false for the current path and true for the text before the
            // last match of a looked-up string, the dialog gets text cut from the current path.
            // Otherwise it gets the program's directory.
            if (!TorrentRover.Services.AuthenticateClient.PathExistsOrEmpty(global::Ui.MainApplication.GetCurrentTrfPath(), 808, 785)
                && TorrentRover.Services.AuthenticateClient.PathExistsOrEmpty(global::Ui.NullableBoolToVisibilityConverter.ExtractSubstring(global::Ui.MainApplication.GetCurrentTrfPath(), 0, global::Ui.CommentControl.IndexOfLast(global::Ui.MainApplication.GetCurrentTrfPath(), global::Ui.MainWindow4.LookupString(2046535826), 691, 683), 988, 1006), 325, 382)) {
                global::Ui.PaymentWindow.SetDialogProperty(dialog, global::Ui.NullableBoolToVisibilityConverter.ExtractSubstring(global::Ui.MainApplication.GetCurrentTrfPath(), 0, global::Ui.CommentControl.IndexOfLast(global::Ui.MainApplication.GetCurrentTrfPath(), global::Ui.MainWindow4.LoadCachedString(881668434), 921, 897), 616, 602), 170, 143);
            } else {
                // This joins the directory of the current process's main module file with a
                // decoded string.
                global::Ui.PaymentWindow.SetDialogProperty(dialog, TorrentRover.Services.AuthenticateClient.ConcatStrings(TorrentRover.Services.AppStartupCompletedEventArgs.GetDirectory(TorrentRover.RoverSearch.GetProcessModuleFileName(global::Ui.IntTextConverter.GetMainModule(TorrentRover.TrackerData.GetCurrentProcessInfo(441, 451), 274, 262), 522, 523), 257, 305), global::Ui.MainWindow4.DecodeString(1267225794), 312, 378), 101, 64);
            }
            TorrentRover.Services.EmailCompletedEventArgs.SetAutoUpgradeEnabled(dialog, true, 316, 268);
            global::Ui.SettingsWindow.SetShowHelp(dialog, false, 34, 34);
            TorrentRover.Services.DownloadCheckCompletedEventArgs.SetFileFilter(dialog, global::Ui.MainWindow4.DecodeString(1267225793), 730, 730);
            // Several files can be picked here, unlike the open command, so the loop below walks
            // dialog.FileNames.
            TorrentRover.RoverData.SetMultiselect(dialog, true, 344, 355);
            global::Ui.PaymentWindow.SetDialogProperty(dialog, global::Ui.MainWindow4.DecodeString(1267225820), 124, 91);
            // A cancel marks the event handled and stops before anything is imported.
            if (TorrentRover.RoverData.ShowDialogResult(dialog, 537, 622) != System.Windows.Forms.DialogResult.OK) {
                e.Handled = true;
                return;
            }
            // A second Yes/No question must be answered Yes before any file is read.
            if (global::Ui.SearchWindow.ShowMessage(global::Ui.MainWindow4.LookupString(2046535828), global::Ui.MainWindow4.DecodeString(1267225819), System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.Yes, 691, 712) != System.Windows.MessageBoxResult.Yes) {
                e.Handled = true;
                return;
            }
            // The count taken before the loop is compared at the end, so saving happens only when
            // at least one rover was appended.
            int previousCount = rovers.Count;
            for (int index = 0; index < dialog.FileNames.Length; index++) {
                // A selected file that MatchText pairs with the current list path is skipped. The
                // warning appears only when it was the sole selection; among several files it is
                // skipped without a message.
                if (global::Ui.IntTextConverter.MatchText(global::Ui.SearchWindow.GetSelectedFiles(dialog, 613, 591)[index], global::Ui.MainApplication.GetCurrentTrfPath(), 350, 370)) {
                    if (global::Ui.SearchWindow.GetSelectedFiles(dialog, 588, 614).Length == 1) {
                        TorrentRover.CommentData.ShowMessage(global::Ui.MainWindow4.DecodeString(1267225818), global::Ui.MainWindow4.LoadCachedString(881668435), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation, 209, 218);
                    }
                } else if (TorrentRover.Services.AuthenticateClient.PathExistsOrEmpty(global::Ui.SearchWindow.GetSelectedFiles(dialog, 585, 611)[index], 214, 236)) {
                    try {
                        // The outer catch covers failures to open the file, reporting them and
                        // showing a message before the loop moves to the next file.
                        System.IO.FileStream stream = new System.IO.FileStream(global::Ui.SearchWindow.GetSelectedFiles(dialog, 757, 735)[index], System.IO.FileMode.Open);
                        try {
                            // This flag is raised for the whole import and lowered after the
                            // searches and counters have been rebuilt, or by the handler below when
                            // deserializing throws.
                            global::Ui.MainApplication.IsLoadingRovers = true;
                            // The serializer is built for ObservableCollection<RoverData>, so each
                            // file must hold a whole serialized collection.
                            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(TorrentRover.Services.AppStartupCompletedEventArgs.ResolveType(typeof(System.Collections.ObjectModel.ObservableCollection<TorrentRover.RoverData>).TypeHandle, 82, 90));
                            System.Collections.ObjectModel.ObservableCollection<TorrentRover.RoverData> importedRovers = (System.Collections.ObjectModel.ObservableCollection<TorrentRover.RoverData>)TorrentRover.Services.DownloadCheckCompletedEventArgs.DeserializeStream(serializer, stream, 54, 50);
                            foreach (TorrentRover.RoverData rover in importedRovers) {
                                // Ranks carry on from the current count. If rovers holds 5 items,
                                // the imported ones get ranks 6, 7 and so on, since each is ranked
                                // before it is added.
                                rover.Rank = rovers.Count + 1;
                                rovers.Add(rover);
                            }
                            // Searches and counters are rebuilt while the loading flag is still
                            // raised. The flag is lowered only after that, and then
                            // UpdateAllTorrents runs.
                            global::Ui.AppUtilities.InitializeRoverSearches();
                            global::Ui.AppUtilities.RefreshCounters();
                            global::Ui.MainApplication.IsLoadingRovers = false;
                            global::Ui.AppUtilities.UpdateAllTorrents();
                        } catch (System.Exception ex) {
                            global::Ui.MainApplication.IsLoadingRovers = false;
                            global::Ui.AppUtilities.SendExceptionReport(ex, global::Ui.MainWindow4.LookupString(2046535831), false);
                            System.Windows.MessageBox.Show(global::Ui.MainWindow4.DecodeString(1267225817) + dialog.FileNames[index] + global::Ui.MainWindow4.LookupString(2046535830));
                        }
                        // The inner catch does not rethrow, so the stream is closed after both a
                        // successful and a failed read.
                        stream.Close();
                        stream.Dispose();
                    } catch (System.Exception ex) {
                        global::Ui.AppUtilities.SendExceptionReport(ex, global::Ui.MainWindow4.LookupString(2046535833), false);
                        System.Windows.MessageBox.Show(global::Ui.MainWindow4.DecodeString(1267225816), global::Ui.MainWindow4.LoadCachedString(881668432), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.OK);
                    }
                } else {
                    System.Windows.MessageBox.Show(global::Ui.MainWindow4.LookupString(2046535832) + dialog.FileNames[index] + global::Ui.MainWindow4.LoadCachedString(881668433));
                }
            }
            // All files are processed before this point, so visibility, counters and the save run
            // once for the whole import.
            if (rovers.Count != previousCount) {
                ApplyVisibilitySettings();
                global::Ui.AppUtilities.RefreshCounters();
                // SaveRovers gets false, as SaveRoversAs does in the save commands below.
                SaveRovers(false);
            }
            e.Handled = true;
        }
        
        /// <summary>
        /// Saving is always enabled, even when no rovers are loaded.
        /// </summary>
        private void CanExecuteSaveRovers(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
            TorrentRover.Services.AppStartupCompletedEventArgs.SetCanExecute(e, true, 7, 127);
            e.Handled = true;
        }
        
        private void ExecuteSaveRovers(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            // SaveRoversAs runs when the first PathExistsOrEmpty call is true or the second is
            // false. Otherwise the rovers are written through SaveRoversToFile(false, true).
            if (TorrentRover.Services.AuthenticateClient.PathExistsOrEmpty(global::Ui.MainApplication.GetCurrentTrfPath(), 390, 447)
                || !TorrentRover.Services.AuthenticateClient.PathExistsOrEmpty(global::Ui.MainApplication.GetCurrentTrfPath(), 375, 333)) {
                SaveRoversAs(false, null);
            } else {
                SaveRoversToFile(false, true);
            }
            e.Handled = true;
        }
        
        private void CanExecuteSaveRoversAs(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
            TorrentRover.Services.AppStartupCompletedEventArgs.SetCanExecute(e, true, 545, 601);
            e.Handled = true;
        }
        
        /// <summary>
        /// This always goes through SaveRoversAs, whatever the current path is.
        /// </summary>
        private void ExecuteSaveRoversAs(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            SaveRoversAs(false, null);
            TorrentRover.Services.EmailCompletedEventArgs.SetHandled(e, true, 374, 367);
        }
        
        private void CanExecuteExit(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
            TorrentRover.Services.AppStartupCompletedEventArgs.SetCanExecute(e, true, 858, 802);
            e.Handled = true;
        }
        
        private void ExecuteExit(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            // The exiting flag is set before CloseWindow is called, so it is already true while
            // the window closes.
            global::Ui.MainApplication.IsExiting = true;
            global::Ui.LongToStringConverter.CloseWindow(this, 837, 886);
            e.Handled = true;
        }
        
        private void CanExecuteNewRover(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
            TorrentRover.Services.AppStartupCompletedEventArgs.SetCanExecute(e, true, 706, 698);
            e.Handled = true;
        }
        
        private void ExecuteNewRover(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            // A SubscriptionEditWindow made without a rover is shown as a window owned by this
            // one.
            global::Ui.AppUtilities.ShowOwnedWindow(new global::Ui.SubscriptionEditWindow(), this);
            TorrentRover.Services.EmailCompletedEventArgs.SetHandled(e, true, 375, 366);
        }
        
        /// <summary>
        /// The command is enabled only when the grid exists and has at least one selected item.
        /// </summary>
        private void CanExecuteWhenRoverSelected(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
            if (roversGrid != null && global::Ui.DoubleToStringConverter.GetSelectedItems(roversGrid, 953, 943).Count >= 1) {
                e.CanExecute = true;
            } else {
                TorrentRover.Services.AppStartupCompletedEventArgs.SetCanExecute(e, false, 618, 530);
            }
            e.Handled = true;
        }
        
        private void OpenSelectedRovers(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            // Each selected item is cast to RoverData by the foreach, and each gets its own owned
            // edit window. Selecting three rovers opens three windows.
            foreach (TorrentRover.RoverData rover in global::Ui.DoubleToStringConverter.GetSelectedItems(roversGrid, 198, 208)) {
                global::Ui.AppUtilities.ShowOwnedWindow(new global::Ui.SubscriptionEditWindow(rover), this);
            }
            e.Handled = true;
        }
        
        /// <summary>
        /// This uses the same test as CanExecuteWhenRoverSelected: a grid with at least one
        /// selected item.
        /// </summary>
        private void CanExecuteSelectionExists(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
            if (roversGrid != null && global::Ui.DoubleToStringConverter.GetSelectedItems(roversGrid, 1003, 1021).Count >= 1) {
                e.CanExecute = true;
            } else {
                TorrentRover.Services.AppStartupCompletedEventArgs.SetCanExecute(e, false, 714, 690);
            }
            e.Handled = true;
        }
    }
}
#pragma warning restore 1591
