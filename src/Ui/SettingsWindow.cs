/*
 * Edits the application's stored user settings through a dialog of check boxes, combo boxes and
 * text boxes. When the window loads, each value is copied from Settings.Default into its control.
 * Apply reads the controls back, raises numeric entries that fall below fixed minimums, saves, and
 * asks the main window, open search windows and rovers to refresh only what changed. Several check
 * boxes gate a dependent box: clearing the parent disables and clears the child, and
 * ResyncCheckBoxes re-fires those handlers after every apply or reset. Text handlers strip
 * characters by pattern while keeping the caret before the same trailing text. Loading and
 * applying do nothing unless the application's main window is a MainWindow5.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using TorrentRover;
using TorrentRover.Services;
using TorrentRover.Properties;
using System.Windows.Shell;
using Hardcodet.Wpf.TaskbarNotification;

using System.Collections.Generic;
using System.Collections.ObjectModel;

using System.Text.RegularExpressions;

namespace Ui
{
    /// <summary>
    /// Interaction logic for NoUXTorrentRoverBaseSettings.xaml
    /// </summary>
    public partial class SettingsWindow : Window
    {
        /// <summary>
        /// Class Constructor
        /// </summary>
        public SettingsWindow()
        {
            // InitializeComponent must run first so that the named controls exist before the
            // handlers below are attached to them.
            InitializeComponent();

            // Settings are not copied into the controls here. The Loaded handler does that, and
            // the reset button can run it again later.
            Loaded += SettingsWindow_Loaded;

            // Each parent box uses one handler for both Checked and Unchecked, so the dependent
            // child box follows the parent in both directions. WPF raises these events only when
            // IsChecked actually changes value, so assigning a box its current state fires
            // nothing.
            HidePeerlessTorrentsCheck.Checked += HidePeerlessTorrents_Changed;
            HidePeerlessTorrentsCheck.Unchecked += HidePeerlessTorrents_Changed;

            FilterTitlesCheck.Checked += FilterTitles_Changed;
            FilterTitlesCheck.Unchecked += FilterTitles_Changed;

            HighlightTorrentsCheck.Checked += HighlightTorrents_Changed;
            HighlightTorrentsCheck.Unchecked += HighlightTorrents_Changed;

            HighlightFilesCheck.Checked += HighlightFiles_Changed;
            HighlightFilesCheck.Unchecked += HighlightFiles_Changed;

            // Only Unchecked is wired for the three jump list boxes, because checking one of them
            // can never leave all three off.
            ShowRecentInJumpListCheck.Unchecked += JumpList_Unchecked;
            ShowFrequentInJumpListCheck.Unchecked += JumpList_Unchecked;
            ShowQuickLinkInJumpListCheck.Unchecked += JumpList_Unchecked;

            CheckStableVersionsCheck.Checked += CheckForStableVersions_Changed;
            CheckStableVersionsCheck.Unchecked += CheckForStableVersions_Changed;
        }

        /// <summary>
        /// Beta checks can only be chosen while stable checks are on. Clearing stable also unchecks
        /// beta, so Apply then stores false for both. Re-checking stable enables the beta box again
        /// but leaves it unchecked.
        /// </summary>
        private void CheckForStableVersions_Changed(object sender, RoutedEventArgs e)
        {
            if (CheckStableVersionsCheck.IsChecked == true)
            {
                CheckBetaVersionsCheck.IsEnabled = true;
            }

            else
            {
                CheckBetaVersionsCheck.IsEnabled = false;
                CheckBetaVersionsCheck.IsChecked = false;
            }
        }

        /// <summary>
        /// Keeps at least one of the three jump list boxes checked. The test `!= true` counts a
        /// null state as unchecked. Example: with only the frequent box checked, unchecking it
        /// leaves all three off, so recent is set back to true. Unchecking recent while it is the
        /// only one checked re-checks it at once.
        /// </summary>
        private void JumpList_Unchecked(object sender, RoutedEventArgs e)
        {
            if (ShowRecentInJumpListCheck.IsChecked != true
            && ShowFrequentInJumpListCheck.IsChecked != true
            && ShowQuickLinkInJumpListCheck.IsChecked != true)
                ShowRecentInJumpListCheck.IsChecked = true;
        }

        /// <summary>
        /// This pair follows the same gate as the other pairs: file name filtering can only be
        /// chosen while title filtering is on, and turning title filtering off clears it, so Apply
        /// stores false for both.
        /// </summary>
        private void FilterTitles_Changed(object sender, RoutedEventArgs e)
        {
            if (FilterTitlesCheck.IsChecked == true)
            {
                FilterFileNamesCheck.IsEnabled = true;
            }

            else
            {
                FilterFileNamesCheck.IsEnabled = false;
                FilterFileNamesCheck.IsChecked = false;
            }
        }

        /// <summary>
        /// Hiding seedless torrents depends on hiding peerless ones. Clearing the peerless box
        /// disables and clears the seedless box, and checking it again only re-enables the seedless
        /// box.
        /// </summary>
        private void HidePeerlessTorrents_Changed(object sender, RoutedEventArgs e)
        {
            if (HidePeerlessTorrentsCheck.IsChecked == true)
            {
                HideSeedlessTorrentsCheck.IsEnabled = true;
            }

            else
            {
                HideSeedlessTorrentsCheck.IsEnabled = false;
                HideSeedlessTorrentsCheck.IsChecked = false;
            }
        }

        /// <summary>
        /// Weighted torrent highlighting needs plain torrent highlighting. The weighted box is
        /// disabled and cleared whenever the parent is cleared.
        /// </summary>
        private void HighlightTorrents_Changed(object sender, RoutedEventArgs e)
        {
            if (HighlightTorrentsCheck.IsChecked == true)
            {
                HighlightTorrentsWeightedCheck.IsEnabled = true;
            }

            else
            {
                HighlightTorrentsWeightedCheck.IsEnabled = false;
                HighlightTorrentsWeightedCheck.IsChecked = false;
            }
        }

        /// <summary>
        /// Weighted file highlighting is gated the same way by plain file highlighting, so a
        /// cleared parent always stores false for its child.
        /// </summary>
        private void HighlightFiles_Changed(object sender, RoutedEventArgs e)
        {
            if (HighlightFilesCheck.IsChecked == true)
            {
                HighlightFilesWeightedCheck.IsEnabled = true;
            }

            else
            {
                HighlightFilesWeightedCheck.IsEnabled = false;
                HighlightFilesWeightedCheck.IsChecked = false;
            }
        }

        /// <summary>
        /// Copies the stored settings into the controls. The handler ignores sender and e, which
        /// lets the reset button call it with nulls. Each parent box is assigned before its child.
        /// If the parent's value differs from the control's current state, its handler enables or
        /// clears the child before the child's stored value is written.
        /// </summary>
        private void SettingsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (!(Application.Current.MainWindow is MainWindow5))
                return;

            // The info line is two looked-up strings with the current MinManualActionLimit placed
            // between them.
            InfoTextBlock.Text = string.Concat(MainWindow4.LoadCachedString(881668289), TorrentRover.Properties.Settings.Default.MinManualActionLimit, MainWindow4.LookupString(2046536061));

            // Applies the at-least-one jump list rule to whatever state the boxes hold before they
            // are filled further down.
            JumpList_Unchecked(null, null);

            //General
            ConfirmOnExitCheck.IsChecked = TorrentRover.Properties.Settings.Default.ConfirmOnExit;

            ConfirmOnDeleteRoverCheck.IsChecked = TorrentRover.Properties.Settings.Default.ConfirmOnDeleteRover;
            ConfirmOnDeleteRoverSearchCheck.IsChecked = TorrentRover.Properties.Settings.Default.ConfirmOnDeleteRoverSearch;
            ConfirmOnDeleteTorrentCheck.IsChecked = TorrentRover.Properties.Settings.Default.ConfirmOnDeleteTorrent;

            ConfirmOnUnfinishTorrentCheck.IsChecked = TorrentRover.Properties.Settings.Default.ConfirmOnUnfinishTorrent;

            //Tray
            MinimizeToTrayCheck.IsChecked = TorrentRover.Properties.Settings.Default.MinimizeToTray;
            CloseToTrayCheck.IsChecked = TorrentRover.Properties.Settings.Default.CloseToTray;
            AlwaysShowTrayCheck.IsChecked = TorrentRover.Properties.Settings.Default.AlwaysShowTray;
            SingleClickTrayCheck.IsChecked = TorrentRover.Properties.Settings.Default.SingleClickTrayToOpen;

            //Updates
            CheckStableVersionsCheck.IsChecked = TorrentRover.Properties.Settings.Default.CheckForStableVersions;
            // This line runs after the stable box is set. If stable came out false and its handler
            // fired, the beta box is already disabled, and the stored beta value is written into
            // that disabled box.
            CheckBetaVersionsCheck.IsChecked = TorrentRover.Properties.Settings.Default.CheckForBetaVersions;

            //Titles
            ShowGettingStartedCheck.IsChecked = TorrentRover.Properties.Settings.Default.ShowGettingStarted;
            ShowRoversFileInTitleCheck.IsChecked = TorrentRover.Properties.Settings.Default.ShowRoversFileInTitle;
            ShowSearchInTitleCheck.IsChecked = TorrentRover.Properties.Settings.Default.ShowSearchInTitle;

            //Tooltips
            ShowRoversFileInTooltipCheck.IsChecked = TorrentRover.Properties.Settings.Default.ShowRoversFileInTooltip;
            ShowSearchInTooltipCheck.IsChecked = TorrentRover.Properties.Settings.Default.ShowSearchInTooltip;
            ShowBalloonNotificationsCheck.IsChecked = TorrentRover.Properties.Settings.Default.ShowBalloonNotifications;

            //Appearance
            HighlightTorrentsCheck.IsChecked = TorrentRover.Properties.Settings.Default.HighlightTorrents;
            HighlightTorrentsWeightedCheck.IsChecked = TorrentRover.Properties.Settings.Default.HighlightTorrentsWeighted;
            HighlightFilesCheck.IsChecked = TorrentRover.Properties.Settings.Default.HighlightFiles;
            HighlightFilesWeightedCheck.IsChecked = TorrentRover.Properties.Settings.Default.HighlightFilesWeighted;

            //Jump List
            ShowRecentInJumpListCheck.IsChecked = TorrentRover.Properties.Settings.Default.ShowRecentTRFsInJumpList;
            ShowFrequentInJumpListCheck.IsChecked = TorrentRover.Properties.Settings.Default.ShowFrequentTRFsInJumpList;
            ShowQuickLinkInJumpListCheck.IsChecked = TorrentRover.Properties.Settings.Default.ShowQuickLinkInJumpList;

            //Comments
            LabelComboBox.ItemsSource = AppUtilities.CategoryNames;
            // The combo selects the stored label only if it equals one of the CategoryNames
            // entries.
            LabelComboBox.SelectedItem = TorrentRover.Properties.Settings.Default.Label;

            HowOftenComboBox.ItemsSource = Enum.GetValues(typeof(TorrentRover.HowOftens));
            // The items are the boxed enum values. Enum.Parse turns the stored name back into an
            // equal boxed value, so the combo can select it. Apply stores SelectedItem.ToString(),
            // which is the enum name, so the value round-trips. A stored name that is not a member
            // makes Enum.Parse throw.
            HowOftenComboBox.SelectedItem = Enum.Parse(typeof(TorrentRover.HowOftens), TorrentRover.Properties.Settings.Default.HowOften);

            ActionComboBox.ItemsSource = Enum.GetValues(typeof(TorrentRover.Actions));
            // Actions uses the same name round trip as HowOften: the stored string is parsed here
            // and the selected item's name is written back in Apply.
            ActionComboBox.SelectedItem = Enum.Parse(typeof(TorrentRover.Actions), TorrentRover.Properties.Settings.Default.Action);

            //Search
            QueueRoverCheck.IsChecked = TorrentRover.Properties.Settings.Default.QueueRover;
            AddToTopCheck.IsChecked = TorrentRover.Properties.Settings.Default.AddToTop;
            AutoGenerateActionPointLimitCheck.IsChecked = TorrentRover.Properties.Settings.Default.AutoGenerateAutoActionPointLimit;

            // Numeric settings are shown as their ToString text. Apply later compares this same
            // text with the box text to decide whether a group changed.
            AutoActionManualPointLimitTextBox.Text = TorrentRover.Properties.Settings.Default.AutoActionManualPointLimit.ToString();
            AutoOpenDownloadedTorrentsCheck.IsChecked = TorrentRover.Properties.Settings.Default.AutoOpenDownloadedTorrents;

            NewLessThanXHoursTextBox.Text = TorrentRover.Properties.Settings.Default.NewLessThanXHours.ToString();
            CurrentLessThanXHoursTextBox.Text = TorrentRover.Properties.Settings.Default.CurrentLessThanXHours.ToString();
            LateLessThanXHoursTextBox.Text = TorrentRover.Properties.Settings.Default.LateLessThanXHours.ToString();

            NewSearchEveryXHoursTextBox.Text = TorrentRover.Properties.Settings.Default.NewSearchEveryXHours.ToString();
            CurrentSearchEveryXHoursTextBox.Text = TorrentRover.Properties.Settings.Default.CurrentSearchEveryXHours.ToString();
            LateSearchEveryXHoursTextBox.Text = TorrentRover.Properties.Settings.Default.LateSearchEveryXHours.ToString();
            VeryLateSearchEveryXHoursTextBox.Text = TorrentRover.Properties.Settings.Default.VeryLateSearchEveryXHours.ToString();

            // Peerless is set before seedless so that the gate handler has run before the seedless
            // value is restored.
            HidePeerlessTorrentsCheck.IsChecked = TorrentRover.Properties.Settings.Default.HidePeerlessTorrents;
            HideSeedlessTorrentsCheck.IsChecked = TorrentRover.Properties.Settings.Default.HideSeedlessTorrents;

            FilterTitlesCheck.IsChecked = TorrentRover.Properties.Settings.Default.FilterTitles;
            FilterFileNamesCheck.IsChecked = TorrentRover.Properties.Settings.Default.FilterFileNames;
            FilterKeywordsTextBox.Text = TorrentRover.Properties.Settings.Default.FilterKeywords;

            //Downloads
            AnonymouseComboBox.SelectedValue = TorrentRover.Properties.Settings.Default.Anonymouse;
            ShowWeeklyEpisodesCheck.IsChecked = TorrentRover.Properties.Settings.Default.ShowWeeklyTorrentsListOfEpisodes;
            AutoOpenDownloadedTorrentsCheck.IsChecked = TorrentRover.Properties.Settings.Default.AutoOpenDownloadedTorrents;

            // The storage box shows the current TRF path. Apply compares the box against this path
            // to decide whether to switch to another file.
            StorageDirectoryTextBox.Text = MainApplication.GetCurrentTrfPath();
            DownloadDirectoryTextBox.Text = TorrentRover.Properties.Settings.Default.DownloadDirectory;
        }

        /// <summary>
        /// Runs when a numeric box loses focus. Text that is not empty is left as typed. An empty
        /// box gets back its own stored setting, chosen by which box sent the event. Any sender
        /// other than the eight boxes listed throws, with a looked-up message.
        /// </summary>
        private void NumericTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;

            if (!string.IsNullOrEmpty(textBox.Text))
                return;

            if (textBox == AutoActionManualPointLimitTextBox)
                textBox.Text = TorrentRover.Properties.Settings.Default.AutoActionManualPointLimit.ToString();

            else if (textBox == NewLessThanXHoursTextBox)
                textBox.Text = TorrentRover.Properties.Settings.Default.NewLessThanXHours.ToString();

            else if (textBox == CurrentLessThanXHoursTextBox)
                textBox.Text = TorrentRover.Properties.Settings.Default.CurrentLessThanXHours.ToString();

            else if (textBox == LateLessThanXHoursTextBox)
                textBox.Text = TorrentRover.Properties.Settings.Default.LateLessThanXHours.ToString();

            else if (textBox == NewSearchEveryXHoursTextBox)
                textBox.Text = TorrentRover.Properties.Settings.Default.NewSearchEveryXHours.ToString();

            else if (textBox == CurrentSearchEveryXHoursTextBox)
                textBox.Text = TorrentRover.Properties.Settings.Default.CurrentSearchEveryXHours.ToString();

            else if (textBox == LateSearchEveryXHoursTextBox)
                textBox.Text = TorrentRover.Properties.Settings.Default.LateSearchEveryXHours.ToString();

            else if (textBox == VeryLateSearchEveryXHoursTextBox)
                textBox.Text = TorrentRover.Properties.Settings.Default.VeryLateSearchEveryXHours.ToString();

            else
                throw new Exception(MainWindow4.DecodeString(1267225939));
        }

        /// <summary>
        /// Removes every match of a looked-up pattern from the text, then restores the caret
        /// relative to the text that followed it.
        /// </summary>
        private void IntegerTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            // The tail after the caret is captured before the edit so the caret can be found again
            // afterwards. Example: the text "12x3" has the caret at index 3, so the tail is "3".
            // If the removal drops "x", the new text is "123", LastIndexOf("3") is 2, and the
            // caret sits just before "3" again. A caret at the end gives an empty tail and moves
            // to the new end.
            var textAfterCaret = textBox.Text.Substring(textBox.SelectionStart);

            textBox.Text = Regex.Replace(textBox.Text, MainWindow4.LookupString(2046536060), string.Empty);
            textBox.SelectionStart = string.IsNullOrEmpty(textAfterCaret) ? textBox.Text.Length : textBox.Text.LastIndexOf(textAfterCaret);
        }

        /// <summary>
        /// Uses the same strip-and-restore-caret steps as the integer handler, with a separately
        /// looked-up pattern for the boxes holding fractional hours.
        /// </summary>
        private void DecimalTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            var textAfterCaret = textBox.Text.Substring(textBox.SelectionStart);

            textBox.Text = Regex.Replace(textBox.Text, MainWindow4.LoadCachedString(881668294), string.Empty);
            textBox.SelectionStart = string.IsNullOrEmpty(textAfterCaret) ? textBox.Text.Length : textBox.Text.LastIndexOf(textAfterCaret);
        }

        /// <summary>
        /// Uses the same strip-and-restore-caret steps for the keyword filter box. The text left
        /// here is stored as typed by Apply.
        /// </summary>
        private void FilterKeywords_TextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            var textAfterCaret = textBox.Text.Substring(textBox.SelectionStart);

            textBox.Text = Regex.Replace(textBox.Text, MainWindow4.DecodeString(1267225938), string.Empty);
            textBox.SelectionStart = string.IsNullOrEmpty(textAfterCaret) ? textBox.Text.Length : textBox.Text.LastIndexOf(textAfterCaret);
        }

        private void StorageDirectory_Btn_Click(object sender, RoutedEventArgs e)
        {
            // Opens a save-file prompt seeded with the current box text. The result only goes into
            // the box; the active file is switched later in Apply.
            StorageDirectoryTextBox.Text = AppUtilities.PromptSaveFilePath(StorageDirectoryTextBox.Text, null);
        }

        private void DownloadDirectory_Btn_Click(object sender, RoutedEventArgs e)
        {
            // The chosen folder only fills the box. It reaches DownloadDirectory when Apply runs.
            DownloadDirectoryTextBox.Text = AppUtilities.PromptFolderPath(DownloadDirectoryTextBox.Text);
        }

        /// <summary>
        /// Default button is No. Reset only continues on an explicit Yes. It resets the settings,
        /// saves at once, refills every box, and then re-syncs the checkboxes.
        /// </summary>
        private void ResetDefaultsConfirm_Btn_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show(MainWindow4.LoadCachedString(881668292), MainWindow4.LookupString(2046536063), MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                // Reset returns every setting to its default. Save persists the defaults at once,
                // so they stay even if the dialog is then cancelled.
                TorrentRover.Properties.Settings.Default.Reset();
                TorrentRover.Properties.Settings.Default.Save();
                // Refills the controls from the reset values. It returns without touching the
                // controls when the main window is not a MainWindow5.
                SettingsWindow_Loaded(null, null);
                ResyncCheckBoxes();
            }
        }

        /// <summary>
        /// Runs Apply and then closes. When the main window is not a MainWindow5, Apply returns
        /// without saving anything, and the window still closes.
        /// </summary>
        private void OK_Btn_Click(object sender, RoutedEventArgs e)
        {
            Apply_Btn_Click(null, null);
            this.Close();
        }

        private void Cancel_Btn_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is written back here. Values already saved by an earlier Apply or a reset
            // are kept.
            this.Close();
        }

        private void Apply_Btn_Click(object sender, RoutedEventArgs e)
        {
            // Every refresh call below goes through mainWindow, so nothing is written unless it is
            // a MainWindow5.
            if (!(Application.Current.MainWindow is MainWindow5))
                return;

            var mainWindow = Application.Current.MainWindow as MainWindow5;
            // Each clamp below sets this flag, so the user sees one warning at the end instead of
            // one per box.
            var valueCorrected = false;

            //General

            TorrentRover.Properties.Settings.Default.ConfirmOnExit = ConfirmOnExitCheck.IsChecked == true;

            TorrentRover.Properties.Settings.Default.ConfirmOnDeleteRover = ConfirmOnDeleteRoverCheck.IsChecked == true;
            TorrentRover.Properties.Settings.Default.ConfirmOnDeleteRoverSearch = ConfirmOnDeleteRoverSearchCheck.IsChecked == true;
            TorrentRover.Properties.Settings.Default.ConfirmOnDeleteTorrent = ConfirmOnDeleteTorrentCheck.IsChecked == true;

            TorrentRover.Properties.Settings.Default.ConfirmOnUnfinishTorrent = ConfirmOnUnfinishTorrentCheck.IsChecked == true;

            //Tray

            TorrentRover.Properties.Settings.Default.MinimizeToTray = MinimizeToTrayCheck.IsChecked == true;
            TorrentRover.Properties.Settings.Default.CloseToTray = CloseToTrayCheck.IsChecked == true;
            TorrentRover.Properties.Settings.Default.AlwaysShowTray = AlwaysShowTrayCheck.IsChecked == true;
            TorrentRover.Properties.Settings.Default.SingleClickTrayToOpen = SingleClickTrayCheck.IsChecked == true;
            // RefreshView runs only after all four tray settings are written, so it reads the new
            // values.
            mainWindow.RefreshView();

            //Updates

            TorrentRover.Properties.Settings.Default.CheckForStableVersions = CheckStableVersionsCheck.IsChecked == true;
            TorrentRover.Properties.Settings.Default.CheckForBetaVersions = CheckBetaVersionsCheck.IsChecked == true;
            // UpdateSpinner follows the two update settings for the same reason.
            mainWindow.UpdateSpinner();

            //Titles
            TorrentRover.Properties.Settings.Default.ShowGettingStarted = ShowGettingStartedCheck.IsChecked == true;
            TorrentRover.Properties.Settings.Default.ShowRoversFileInTitle = ShowRoversFileInTitleCheck.IsChecked == true;
            TorrentRover.Properties.Settings.Default.ShowSearchInTitle = ShowSearchInTitleCheck.IsChecked == true;

            //tooltips

            TorrentRover.Properties.Settings.Default.ShowRoversFileInTooltip = ShowRoversFileInTooltipCheck.IsChecked == true;
            TorrentRover.Properties.Settings.Default.ShowSearchInTooltip = ShowSearchInTooltipCheck.IsChecked == true;
            TorrentRover.Properties.Settings.Default.ShowBalloonNotifications = ShowBalloonNotificationsCheck.IsChecked == true;
            // UpdateTitleAndTooltip is called once the title and tooltip flags are all written.
            mainWindow.UpdateTitleAndTooltip();

            //Appearance

            var torrentsToRefresh = new ObservableCollection<TorrentData>();

            // The old settings are compared with the boxes before they are overwritten. Comparing
            // bool with bool? is lifted, so a box left null counts as a change. Rows are only
            // collected when something differs.
            if (TorrentRover.Properties.Settings.Default.HighlightTorrents != HighlightTorrentsCheck.IsChecked
            || TorrentRover.Properties.Settings.Default.HighlightTorrentsWeighted != HighlightTorrentsWeightedCheck.IsChecked)
            {
                // Copies the main grid's rows only when its ItemsSource is an
                // ObservableCollection<TorrentData>. Any other source type is skipped.
                if (mainWindow != null && mainWindow.torrentGrid.ItemsSource is ObservableCollection<TorrentData>)
                    if ((mainWindow.torrentGrid.ItemsSource as ObservableCollection<TorrentData>).Count > 0)
                        foreach (var torrent in mainWindow.torrentGrid.ItemsSource as ObservableCollection<TorrentData>)
                            torrentsToRefresh.Add(torrent);
            }

            var filesToRefresh = new ObservableCollection<FileData>();

            if (TorrentRover.Properties.Settings.Default.HighlightFiles != HighlightFilesCheck.IsChecked
            || TorrentRover.Properties.Settings.Default.HighlightFilesWeighted != HighlightFilesWeightedCheck.IsChecked)
            {
                // Every open SearchWindow adds its file rows. Windows of any other type are passed
                // over, and a grid whose source is not an ObservableCollection<FileData> adds
                // nothing.
                if (Application.Current != null && Application.Current.Windows != null && Application.Current.Windows.Count > 0)
                    foreach (Window window in Application.Current.Windows)
                    {
                        if (!(window is SearchWindow))
                            continue;

                        var files = (window as SearchWindow).FilesGrid.ItemsSource as ObservableCollection<FileData>;

                        if (files != null && files.Count > 0)
                            foreach (var file in files)
                                filesToRefresh.Add(file);
                    }
            }

            // The highlight settings are written only after the snapshots above, because the
            // change tests read the old values.
            TorrentRover.Properties.Settings.Default.HighlightTorrents = HighlightTorrentsCheck.IsChecked == true;
            TorrentRover.Properties.Settings.Default.HighlightTorrentsWeighted = HighlightTorrentsWeightedCheck.IsChecked == true;
            TorrentRover.Properties.Settings.Default.HighlightFiles = HighlightFilesCheck.IsChecked == true;
            TorrentRover.Properties.Settings.Default.HighlightFilesWeighted = HighlightFilesWeightedCheck.IsChecked == true;

            // Each collected row is told that its background opacity changed only after the new
            // settings are in place, so it redraws with the new highlighting.
            if (torrentsToRefresh.Count > 0)
                foreach (var torrent in torrentsToRefresh)
                    torrent.OnBackgroundOpacityChanged();

            if (filesToRefresh.Count > 0)
                foreach (var file in filesToRefresh)
                    file.OnBackgroundOpacityChanged();

            //Jump List
            TorrentRover.Properties.Settings.Default.ShowRecentTRFsInJumpList = ShowRecentInJumpListCheck.IsChecked == true;
            TorrentRover.Properties.Settings.Default.ShowFrequentTRFsInJumpList = ShowFrequentInJumpListCheck.IsChecked == true;
            TorrentRover.Properties.Settings.Default.ShowQuickLinkInJumpList = ShowQuickLinkInJumpListCheck.IsChecked == true;
            // The jump list is rebuilt right after its three flags are stored.
            AppUtilities.RefreshJumpList();

            //Search
            TorrentRover.Properties.Settings.Default.QueueRover = QueueRoverCheck.IsChecked == true;
            TorrentRover.Properties.Settings.Default.AddToTop = AddToTopCheck.IsChecked == true;

            //Comments
            TorrentRover.Properties.Settings.Default.Label = LabelComboBox.SelectedItem.ToString();
            // The enum name is stored, matching the Enum.Parse in the Loaded handler.
            TorrentRover.Properties.Settings.Default.HowOften = HowOftenComboBox.SelectedItem.ToString();

            TorrentRover.Properties.Settings.Default.Action = ActionComboBox.SelectedItem.ToString();
            TorrentRover.Properties.Settings.Default.AutoGenerateAutoActionPointLimit = AutoGenerateActionPointLimitCheck.IsChecked == true;

            // Values below 50 are stored as 50 and the box is rewritten to match. Example: typing
            // "30" stores 50, the box shows "50", and the warning appears at the end. A value of
            // 50 or more is stored as typed.
            if (Convert.ToInt32(AutoActionManualPointLimitTextBox.Text) < 50)
            {
                valueCorrected = true;

                TorrentRover.Properties.Settings.Default.AutoActionManualPointLimit = 50;

                AutoActionManualPointLimitTextBox.Text = TorrentRover.Properties.Settings.Default.AutoActionManualPointLimit.ToString();
            }

            else
                TorrentRover.Properties.Settings.Default.AutoActionManualPointLimit = Convert.ToInt32(AutoActionManualPointLimitTextBox.Text);

            // This test compares stored text with box text before the code below overwrites the
            // settings. Because the comparison is on text, a box reading "05" against a stored 5
            // counts as changed even though the numbers are equal.
            var hoursChanged = false;

            if (TorrentRover.Properties.Settings.Default.NewLessThanXHours.ToString() != NewLessThanXHoursTextBox.Text
            || TorrentRover.Properties.Settings.Default.CurrentLessThanXHours.ToString() != CurrentLessThanXHoursTextBox.Text
            || TorrentRover.Properties.Settings.Default.LateLessThanXHours.ToString() != LateLessThanXHoursTextBox.Text)
                hoursChanged = true;

            // The new, current and late thresholds have minimums of 1, 2 and 3. Example: "0" in
            // the new box becomes 1, and "1" in the current box becomes 2.
            if (Convert.ToInt32(NewLessThanXHoursTextBox.Text) < 1)
            {
                valueCorrected = true;

                TorrentRover.Properties.Settings.Default.NewLessThanXHours = 1;

                NewLessThanXHoursTextBox.Text = TorrentRover.Properties.Settings.Default.NewLessThanXHours.ToString();
            }

            else
                TorrentRover.Properties.Settings.Default.NewLessThanXHours = Convert.ToInt32(NewLessThanXHoursTextBox.Text);

            if (Convert.ToInt32(CurrentLessThanXHoursTextBox.Text) < 2)
            {
                valueCorrected = true;

                TorrentRover.Properties.Settings.Default.CurrentLessThanXHours = 2;

                CurrentLessThanXHoursTextBox.Text = TorrentRover.Properties.Settings.Default.CurrentLessThanXHours.ToString();
            }

            else
                TorrentRover.Properties.Settings.Default.CurrentLessThanXHours = Convert.ToInt32(CurrentLessThanXHoursTextBox.Text);

            if (Convert.ToInt32(LateLessThanXHoursTextBox.Text) < 3)
            {
                valueCorrected = true;

                TorrentRover.Properties.Settings.Default.LateLessThanXHours = 3;

                LateLessThanXHoursTextBox.Text = TorrentRover.Properties.Settings.Default.LateLessThanXHours.ToString();
            }

            else
                TorrentRover.Properties.Settings.Default.LateLessThanXHours = Convert.ToInt32(LateLessThanXHoursTextBox.Text);

            if (hoursChanged)
            {
                // Counters are refreshed only when one of the three threshold texts differed from
                // its stored value.
                AppUtilities.RefreshCounters();
            }

            // The four search intervals use the same text comparison. A stored 2.0 prints as "2",
            // so a box reading "2.0" marks a change.
            var searchChanged = false;

            if (TorrentRover.Properties.Settings.Default.NewSearchEveryXHours.ToString() != NewSearchEveryXHoursTextBox.Text
            || TorrentRover.Properties.Settings.Default.CurrentSearchEveryXHours.ToString() != CurrentSearchEveryXHoursTextBox.Text
            || TorrentRover.Properties.Settings.Default.LateSearchEveryXHours.ToString() != LateSearchEveryXHoursTextBox.Text
            || TorrentRover.Properties.Settings.Default.VeryLateSearchEveryXHours.ToString() != VeryLateSearchEveryXHoursTextBox.Text)
                searchChanged = true;

            // The interval minimums in hours are 0.25, 2, 6 and 12, checked in order. Example:
            // "0.1" in the new box is stored as 0.25, and "4" in the late box becomes 6.
            if (Convert.ToDouble(NewSearchEveryXHoursTextBox.Text) < 0.25)
            {
                valueCorrected = true;

                TorrentRover.Properties.Settings.Default.NewSearchEveryXHours = 0.25;

                NewSearchEveryXHoursTextBox.Text = TorrentRover.Properties.Settings.Default.NewSearchEveryXHours.ToString();
            }

            else
                TorrentRover.Properties.Settings.Default.NewSearchEveryXHours = Convert.ToDouble(NewSearchEveryXHoursTextBox.Text);

            if (Convert.ToDouble(CurrentSearchEveryXHoursTextBox.Text) < 2.0)
            {
                valueCorrected = true;

                TorrentRover.Properties.Settings.Default.CurrentSearchEveryXHours = 2.0;

                CurrentSearchEveryXHoursTextBox.Text = TorrentRover.Properties.Settings.Default.CurrentSearchEveryXHours.ToString();
            }

            else
                TorrentRover.Properties.Settings.Default.CurrentSearchEveryXHours = Convert.ToDouble(CurrentSearchEveryXHoursTextBox.Text);

            if (Convert.ToDouble(LateSearchEveryXHoursTextBox.Text) < 6.0)
            {
                valueCorrected = true;

                TorrentRover.Properties.Settings.Default.LateSearchEveryXHours = 6.0;

                LateSearchEveryXHoursTextBox.Text = TorrentRover.Properties.Settings.Default.LateSearchEveryXHours.ToString();
            }

            else
                TorrentRover.Properties.Settings.Default.LateSearchEveryXHours = Convert.ToDouble(LateSearchEveryXHoursTextBox.Text);

            if (Convert.ToDouble(VeryLateSearchEveryXHoursTextBox.Text) < 12.0)
            {
                valueCorrected = true;

                TorrentRover.Properties.Settings.Default.VeryLateSearchEveryXHours = 12.0;

                VeryLateSearchEveryXHoursTextBox.Text = TorrentRover.Properties.Settings.Default.VeryLateSearchEveryXHours.ToString();
            }

            else
                TorrentRover.Properties.Settings.Default.VeryLateSearchEveryXHours = Convert.ToDouble(VeryLateSearchEveryXHoursTextBox.Text);

            // When any interval changed, each rover raises a property-changed notification for a
            // looked-up property name, so bound views read it again. This is skipped when the
            // rovers grid or the rovers list is null.
            if (searchChanged && mainWindow.roversGrid != null && MainWindow5.rovers != null)
                foreach (var rover in MainWindow5.rovers)
                    rover.PublicOnPropertyChanged(MainWindow4.LookupString(2046535765));

            //Hide Torrents

            TorrentRover.Properties.Settings.Default.HidePeerlessTorrents = HidePeerlessTorrentsCheck.IsChecked == true;
            TorrentRover.Properties.Settings.Default.HideSeedlessTorrents = HideSeedlessTorrentsCheck.IsChecked == true;

            TorrentRover.Properties.Settings.Default.FilterTitles = FilterTitlesCheck.IsChecked == true;
            TorrentRover.Properties.Settings.Default.FilterFileNames = FilterFileNamesCheck.IsChecked == true;
            // The keyword text has already been through FilterKeywords_TextChanged and is stored
            // as it stands.
            TorrentRover.Properties.Settings.Default.FilterKeywords = FilterKeywordsTextBox.Text;

            //Downloads

            TorrentRover.Properties.Settings.Default.Anonymouse = (string)AnonymouseComboBox.SelectedValue;
            TorrentRover.Properties.Settings.Default.ShowWeeklyTorrentsListOfEpisodes = ShowWeeklyEpisodesCheck.IsChecked == true;
            TorrentRover.Properties.Settings.Default.AutoOpenDownloadedTorrents = AutoOpenDownloadedTorrentsCheck.IsChecked == true;

            // The file is switched only when the box differs from the current TRF path. The
            // current path is passed to UpdateOpenTrfs before ActivateTrf runs with the new path,
            // and the rovers are then written with SaveRoversToFile.
            if (StorageDirectoryTextBox.Text != MainApplication.GetCurrentTrfPath())
            {
                AppUtilities.UpdateOpenTrfs(MainApplication.GetCurrentTrfPath());
                AppUtilities.AppendOpenTrf(StorageDirectoryTextBox.Text);
                MainApplication.ActivateTrf(StorageDirectoryTextBox.Text);

                if (Application.Current.MainWindow is MainWindow5)
                    (Application.Current.MainWindow as MainWindow5).SaveRoversToFile(false, false);
            }

            //Filename, Saving
            TorrentRover.Properties.Settings.Default.DownloadDirectory = DownloadDirectoryTextBox.Text;

            // Settings are persisted once, after every group, including the clamped values, has
            // been written. The rovers are saved after that.
            TorrentRover.Properties.Settings.Default.Save();
            ((MainWindow5)Application.Current.MainWindow).SaveRovers(false);

            // Runs after the save so that each gated child's enabled state matches the values just
            // stored.
            ResyncCheckBoxes();

            // One warning covers all clamps. By the time it shows, the boxes already hold the
            // corrected values.
            if (valueCorrected)
                MessageBox.Show(MainWindow4.DecodeString(1267225937), MainWindow4.LoadCachedString(881668295), MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        /// <summary>
        /// Sets each box to the inverse of its stored value and then to the value itself, so
        /// IsChecked changes twice and Checked/Unchecked always fire. This re-runs the parent/child
        /// handlers even when a box already held the stored value. Example: stable is stored true
        /// and the box is already true. Setting false disables and clears beta, setting true
        /// enables it, and beta is then restored by its own lines further down.
        /// </summary>
        private void ResyncCheckBoxes()
        {
            ConfirmOnExitCheck.IsChecked = !TorrentRover.Properties.Settings.Default.ConfirmOnExit;
            ConfirmOnExitCheck.IsChecked = TorrentRover.Properties.Settings.Default.ConfirmOnExit;

            ConfirmOnDeleteRoverCheck.IsChecked = !TorrentRover.Properties.Settings.Default.ConfirmOnDeleteRover;
            ConfirmOnDeleteRoverCheck.IsChecked = TorrentRover.Properties.Settings.Default.ConfirmOnDeleteRover;

            ConfirmOnDeleteRoverSearchCheck.IsChecked = !TorrentRover.Properties.Settings.Default.ConfirmOnDeleteRoverSearch;
            ConfirmOnDeleteRoverSearchCheck.IsChecked = TorrentRover.Properties.Settings.Default.ConfirmOnDeleteRoverSearch;

            ConfirmOnDeleteTorrentCheck.IsChecked = !TorrentRover.Properties.Settings.Default.ConfirmOnDeleteTorrent;
            ConfirmOnDeleteTorrentCheck.IsChecked = TorrentRover.Properties.Settings.Default.ConfirmOnDeleteTorrent;

            ConfirmOnUnfinishTorrentCheck.IsChecked = !TorrentRover.Properties.Settings.Default.ConfirmOnUnfinishTorrent;
            ConfirmOnUnfinishTorrentCheck.IsChecked = TorrentRover.Properties.Settings.Default.ConfirmOnUnfinishTorrent;

            MinimizeToTrayCheck.IsChecked = !TorrentRover.Properties.Settings.Default.MinimizeToTray;
            MinimizeToTrayCheck.IsChecked = TorrentRover.Properties.Settings.Default.MinimizeToTray;

            CloseToTrayCheck.IsChecked = !TorrentRover.Properties.Settings.Default.CloseToTray;
            CloseToTrayCheck.IsChecked = TorrentRover.Properties.Settings.Default.CloseToTray;

            AlwaysShowTrayCheck.IsChecked = !TorrentRover.Properties.Settings.Default.AlwaysShowTray;
            AlwaysShowTrayCheck.IsChecked = TorrentRover.Properties.Settings.Default.AlwaysShowTray;

            SingleClickTrayCheck.IsChecked = !TorrentRover.Properties.Settings.Default.SingleClickTrayToOpen;
            SingleClickTrayCheck.IsChecked = TorrentRover.Properties.Settings.Default.SingleClickTrayToOpen;

            // Stable comes before beta because toggling stable clears beta, so beta's stored value
            // has to be written afterwards.
            CheckStableVersionsCheck.IsChecked = !TorrentRover.Properties.Settings.Default.CheckForStableVersions;
            CheckStableVersionsCheck.IsChecked = TorrentRover.Properties.Settings.Default.CheckForStableVersions;

            CheckBetaVersionsCheck.IsChecked = !TorrentRover.Properties.Settings.Default.CheckForBetaVersions;
            CheckBetaVersionsCheck.IsChecked = TorrentRover.Properties.Settings.Default.CheckForBetaVersions;

            ShowGettingStartedCheck.IsChecked = !TorrentRover.Properties.Settings.Default.ShowGettingStarted;
            ShowGettingStartedCheck.IsChecked = TorrentRover.Properties.Settings.Default.ShowGettingStarted;

            ShowRoversFileInTitleCheck.IsChecked = !TorrentRover.Properties.Settings.Default.ShowRoversFileInTitle;
            ShowRoversFileInTitleCheck.IsChecked = TorrentRover.Properties.Settings.Default.ShowRoversFileInTitle;

            ShowSearchInTitleCheck.IsChecked = !TorrentRover.Properties.Settings.Default.ShowSearchInTitle;
            ShowSearchInTitleCheck.IsChecked = TorrentRover.Properties.Settings.Default.ShowSearchInTitle;

            ShowRoversFileInTooltipCheck.IsChecked = !TorrentRover.Properties.Settings.Default.ShowRoversFileInTooltip;
            ShowRoversFileInTooltipCheck.IsChecked = TorrentRover.Properties.Settings.Default.ShowRoversFileInTooltip;

            ShowSearchInTooltipCheck.IsChecked = !TorrentRover.Properties.Settings.Default.ShowSearchInTooltip;
            ShowSearchInTooltipCheck.IsChecked = TorrentRover.Properties.Settings.Default.ShowSearchInTooltip;

            ShowBalloonNotificationsCheck.IsChecked = !TorrentRover.Properties.Settings.Default.ShowBalloonNotifications;
            ShowBalloonNotificationsCheck.IsChecked = TorrentRover.Properties.Settings.Default.ShowBalloonNotifications;

            // Each highlight parent is restored before its weighted child for the same reason: the
            // parent's toggle clears the child.
            HighlightTorrentsCheck.IsChecked = !TorrentRover.Properties.Settings.Default.HighlightTorrents;
            HighlightTorrentsCheck.IsChecked = TorrentRover.Properties.Settings.Default.HighlightTorrents;

            HighlightTorrentsWeightedCheck.IsChecked = !TorrentRover.Properties.Settings.Default.HighlightTorrentsWeighted;
            HighlightTorrentsWeightedCheck.IsChecked = TorrentRover.Properties.Settings.Default.HighlightTorrentsWeighted;

            HighlightFilesCheck.IsChecked = !TorrentRover.Properties.Settings.Default.HighlightFiles;
            HighlightFilesCheck.IsChecked = TorrentRover.Properties.Settings.Default.HighlightFiles;

            HighlightFilesWeightedCheck.IsChecked = !TorrentRover.Properties.Settings.Default.HighlightFilesWeighted;
            HighlightFilesWeightedCheck.IsChecked = TorrentRover.Properties.Settings.Default.HighlightFilesWeighted;

            ShowRecentInJumpListCheck.IsChecked = !TorrentRover.Properties.Settings.Default.ShowRecentTRFsInJumpList;
            ShowRecentInJumpListCheck.IsChecked = TorrentRover.Properties.Settings.Default.ShowRecentTRFsInJumpList;

            ShowFrequentInJumpListCheck.IsChecked = !TorrentRover.Properties.Settings.Default.ShowFrequentTRFsInJumpList;
            ShowFrequentInJumpListCheck.IsChecked = TorrentRover.Properties.Settings.Default.ShowFrequentTRFsInJumpList;

            ShowQuickLinkInJumpListCheck.IsChecked = !TorrentRover.Properties.Settings.Default.ShowQuickLinkInJumpList;
            ShowQuickLinkInJumpListCheck.IsChecked = TorrentRover.Properties.Settings.Default.ShowQuickLinkInJumpList;
            // Unchecking a later jump list box can force "recent" back on, so it is set once more.
            ShowRecentInJumpListCheck.IsChecked = TorrentRover.Properties.Settings.Default.ShowRecentTRFsInJumpList;

            QueueRoverCheck.IsChecked = !TorrentRover.Properties.Settings.Default.QueueRover;
            QueueRoverCheck.IsChecked = TorrentRover.Properties.Settings.Default.QueueRover;

            AddToTopCheck.IsChecked = !TorrentRover.Properties.Settings.Default.AddToTop;
            AddToTopCheck.IsChecked = TorrentRover.Properties.Settings.Default.AddToTop;

            AutoGenerateActionPointLimitCheck.IsChecked = !TorrentRover.Properties.Settings.Default.AutoGenerateAutoActionPointLimit;
            AutoGenerateActionPointLimitCheck.IsChecked = TorrentRover.Properties.Settings.Default.AutoGenerateAutoActionPointLimit;

            // Peerless comes before seedless, and title filtering before file name filtering, so
            // each child's value is written after its parent's toggles have cleared it.
            HidePeerlessTorrentsCheck.IsChecked = !TorrentRover.Properties.Settings.Default.HidePeerlessTorrents;
            HidePeerlessTorrentsCheck.IsChecked = TorrentRover.Properties.Settings.Default.HidePeerlessTorrents;

            HideSeedlessTorrentsCheck.IsChecked = !TorrentRover.Properties.Settings.Default.HideSeedlessTorrents;
            HideSeedlessTorrentsCheck.IsChecked = TorrentRover.Properties.Settings.Default.HideSeedlessTorrents;

            FilterTitlesCheck.IsChecked = !TorrentRover.Properties.Settings.Default.FilterTitles;
            FilterTitlesCheck.IsChecked = TorrentRover.Properties.Settings.Default.FilterTitles;

            FilterFileNamesCheck.IsChecked = !TorrentRover.Properties.Settings.Default.FilterFileNames;
            FilterFileNamesCheck.IsChecked = TorrentRover.Properties.Settings.Default.FilterFileNames;

            ShowWeeklyEpisodesCheck.IsChecked = !TorrentRover.Properties.Settings.Default.ShowWeeklyTorrentsListOfEpisodes;
            ShowWeeklyEpisodesCheck.IsChecked = TorrentRover.Properties.Settings.Default.ShowWeeklyTorrentsListOfEpisodes;

            // This is the last pair, and none of the handlers are wired to it, so its double set
            // only restores the stored value.
            AutoOpenDownloadedTorrentsCheck.IsChecked = !TorrentRover.Properties.Settings.Default.AutoOpenDownloadedTorrents;
            AutoOpenDownloadedTorrentsCheck.IsChecked = TorrentRover.Properties.Settings.Default.AutoOpenDownloadedTorrents;
        }
    }
}
