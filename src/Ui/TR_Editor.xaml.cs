/*
 * Provides the WPF dialog for adding a new rover or editing an existing one, with the form bound
 * to a RoverData held in DataContext. When editing, the form works on a copy of the rover, and the
 * fields are written back only when OK passes validation. Cancel leaves the original untouched. On
 * load, the dialog fills the combo boxes and sets the initial field states from either the edited
 * rover or the saved defaults. ShowHowOften keeps the schedule and limit controls matched to the
 * chosen frequency and action. OK_Click validates the input, stores the rover, saves through the
 * main window, and may start a new search.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using TorrentRover;

namespace Ui
{
    /// <summary>
    /// Interaction logic for TR_Editor.xaml
    /// </summary>
    public partial class SubscriptionEditWindow : Window
    {
        /// <summary>
        /// True only when the dialog was built with an existing rover; most branches in the loaded
        /// handler, the validator and the store steps depend on it.
        /// </summary>
        private bool editing;
        /// <summary>
        /// The rover being edited, set only by the editing constructor; it stays null when adding,
        /// so every use of it must sit behind an editing check or a flag that only editing can set.
        /// </summary>
        private RoverData EditedRover;
        /// <summary>
        /// Resolved when the dialog is created; it is used to save rovers, select the new grid row
        /// and refresh the title, so a null here would fail only at OK.
        /// </summary>
        private MainWindow5 mainWindow = Application.Current.MainWindow as MainWindow5;

        public SubscriptionEditWindow()
        {
            InitializeComponent();
            // The combo sources and event hookups wait for Loaded, when the named controls from
            // InitializeComponent are ready to use.
            this.Loaded += new RoutedEventHandler(this.EditorLoaded);
            editing = false;
            // A blank RoverData is the add-mode target; EditorLoaded later fills its category,
            // frequency, action and auto-limit from the saved defaults.
            this.DataContext = new RoverData();
        }

        public SubscriptionEditWindow(RoverData rd)
        {
            // The field initializer has already set this value, so this line only assigns the same
            // lookup a second time.
            this.mainWindow = Application.Current.MainWindow as MainWindow5;
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(this.EditorLoaded);
            editing = true;
            EditedRover = rd;
            // The dialog binds to a copy of the listed fields, so typing into the form does not
            // change the rover shown in the main grid until OK copies the values back.
            // RoverSearches is not among the copied fields.
            RoverData rdClone = new RoverData();
            rdClone.Rank = rd.Rank;
            rdClone.Search = rd.Search;
            rdClone.Status = rd.Status;
            rdClone.Category = rd.Category;
            rdClone.UseAutoActionLimit = rd.UseAutoActionLimit;
            rdClone.ManualActionLimit = rd.ManualActionLimit;
            rdClone.HowOften = rd.HowOften;
            rdClone.DateNextExpectedSuccess = rd.DateNextExpectedSuccess;
            rdClone.Action = rd.Action;
            this.DataContext = rdClone;
            Title = "TR Editor - " + (this.DataContext as RoverData).Search;
        }

        private void EditorLoaded(object sender, RoutedEventArgs e)
        {
            this.categoryComboBox.ItemsSource = AppUtilities.CategoryNames;
            this.howOftenComboBox.ItemsSource = Enum.GetValues(typeof(HowOftens));
            this.actionComboBox.ItemsSource = Enum.GetValues(typeof(Actions));
            // Action and auto-limit handlers are attached after ItemsSource is set, so filling the
            // lists does not call ShowHowOften before the fields are ready.
            this.actionComboBox.SelectionChanged += new SelectionChangedEventHandler(Action_Selected);
            this.useAutoLimitCheckBox.Checked += new RoutedEventHandler(AutoLimit_Changed);
            this.useAutoLimitCheckBox.Unchecked += new RoutedEventHandler(AutoLimit_Changed);
            // Shows the configured minimum that isInputValid enforces for a manual limit.
            this.minLimitText.Text = "(minimum " + TorrentRover.Properties.Settings.Default.MinManualActionLimit + ")";
            this.titleBox.Focus();
            // Focus is asked for once now and once more through BeginInvoke, which queues
            // FocusTitle to run after the dispatcher's current work, such as the rest of loading,
            // is done.
            Application.Current.Dispatcher.BeginInvoke(new System.Action(FocusTitle), new object[0]);
            if (editing)
            {
                // A rover that already has searches keeps its season, episode and schedule as they
                // are. The first search's values are shown, and the frequency and schedule
                // controls are locked.
                if (EditedRover.RoverSearches != null && EditedRover.RoverSearches.Count > 0)
                {
                    this.seasonBox.Text = EditedRover.RoverSearches[0].Season.ToString();
                    this.episodeBox.Text = EditedRover.RoverSearches[0].Episode.ToString();
                    this.howOftenComboBox.IsEnabled = false;
                    // Hidden rather than Collapsed keeps the group's layout space for one-time
                    // rovers.
                    this.scheduleGroupBox.Visibility = EditedRover.HowOften == HowOftens.Once ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible;
                    this.scheduleGroupBox.IsEnabled = false;
                }
                // The title can still be changed while at most one search exists. With two or
                // more, it becomes read-only.
                if (EditedRover.RoverSearches != null && EditedRover.RoverSearches.Count >= 2)
                    this.titleBox.IsReadOnly = true;
                else
                    this.titleBox.IsReadOnly = false;
                // MinValue means no expected date is set, so the picker is left empty instead of
                // showing that value.
                if ((this.DataContext as RoverData).DateNextExpectedSuccess != System.DateTime.MinValue)
                    this.nextSuccessDatePicker.SelectedDate = (this.DataContext as RoverData).DateNextExpectedSuccess;
                this.manualLimitBox.Text = (this.DataContext as RoverData).ManualActionLimit.ToString();
                this.addToTopCheckBox.IsEnabled = false;
                this.queueCheckBox.IsEnabled = false;
                // Queue and add-to-top only matter when a rover is created, so in edit mode they
                // are disabled, and the queue box just reflects whether the rover is currently
                // queued.
                this.queueCheckBox.IsChecked = EditedRover.Status == Statuses.Queued;
            }
            else
            {
                // Add mode starts from the saved defaults. The HowOften and Action settings must
                // parse to enum names, or Enum.Parse throws here. Auto limit starts on only for
                // recurring rovers and only when the matching setting allows it.
                this.queueCheckBox.IsChecked = TorrentRover.Properties.Settings.Default.QueueRover;
                this.addToTopCheckBox.IsChecked = TorrentRover.Properties.Settings.Default.AddToTop;
                (this.DataContext as RoverData).Category = TorrentRover.Properties.Settings.Default.Label;
                (this.DataContext as RoverData).HowOften = (HowOftens)System.Enum.Parse(typeof(HowOftens), TorrentRover.Properties.Settings.Default.HowOften);
                (this.DataContext as RoverData).Action = (Actions)System.Enum.Parse(typeof(Actions), TorrentRover.Properties.Settings.Default.Action);
                (this.DataContext as RoverData).UseAutoActionLimit = 
                    (this.DataContext as RoverData).HowOften != HowOftens.Once
                    && TorrentRover.Properties.Settings.Default.AutoGenerateAutoActionPointLimit;
                // The manual limit box is filled from the setting even when auto limit is on;
                // storeCurrentFields later copies any non-empty value into ManualActionLimit.
                this.manualLimitBox.Text = TorrentRover.Properties.Settings.Default.AutoActionManualPointLimit.ToString();
            }
        }

        /// <summary>
        /// Runs from the dispatcher queue so the title box gets focus after the window has finished
        /// loading.
        /// </summary>
        private void FocusTitle()
        {
            this.titleBox.Focus();
        }

        /// <summary>
        /// Nothing is saved and the window stays open unless every check in isInputValid passes.
        /// </summary>
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            if (isInputValid())
            {
                // The log entry is written before storeCurrentFields runs, so it records the bound
                // values before status and manual limit are updated from the check boxes and text
                // box.
                AppUtilities.LogRoverData(this.DataContext as RoverData, (this.editing ? logType.edit : logType.add), null);
                // This has to run before the comparisons below, so that the manual limit typed in
                // the box is part of the copy being compared.
                storeCurrentFields();
                // Both flags stay false when adding, which keeps the later checks from reading
                // EditedRover while it is null.
                bool filterChanged = false;
                bool searchQueryChanged = false;
                if (editing)
                {
                    // Category, action and auto-limit changes only call for the latest search to
                    // refresh its torrents. A change to the limit value or the query calls for
                    // processing the whole rover again.
                    if (this.EditedRover.Category != (this.DataContext as RoverData).Category)
                        filterChanged = true;
                    if (this.EditedRover.Action != (this.DataContext as RoverData).Action)
                        filterChanged = true;
                    if (this.EditedRover.UseAutoActionLimit != (this.DataContext as RoverData).UseAutoActionLimit)
                        filterChanged = true;
                    if (this.EditedRover.ManualActionLimit != (this.DataContext as RoverData).ManualActionLimit)
                        searchQueryChanged = true;
                    if (this.EditedRover.Search != (this.DataContext as RoverData).Search)
                        searchQueryChanged = true;

                    // The changed values are copied onto the original rover, so existing
                    // references such as the grid row keep pointing at the same object.
                    EditedRover.Rank = (this.DataContext as RoverData).Rank;
                    EditedRover.Action = (this.DataContext as RoverData).Action;
                    EditedRover.Search = (this.DataContext as RoverData).Search;
                    EditedRover.Category = (this.DataContext as RoverData).Category;
                    EditedRover.UseAutoActionLimit = (this.DataContext as RoverData).UseAutoActionLimit;
                    EditedRover.ManualActionLimit = (this.DataContext as RoverData).ManualActionLimit;
                    EditedRover.HowOften = (this.DataContext as RoverData).HowOften;
                    // An empty picker gives DateTime.MinValue, the same value the loaded handler
                    // treats as no date.
                    EditedRover.DateNextExpectedSuccess = this.nextSuccessDatePicker.SelectedDate.GetValueOrDefault();
                    EditedRover.Status = (this.DataContext as RoverData).Status;
                }
                else
                {
                    (this.DataContext as RoverData).DateNextExpectedSuccess = this.nextSuccessDatePicker.SelectedDate.GetValueOrDefault();
                    // Rank and grid selection are set while the rover is added to the shared list.
                    storeNewRover();
                }
                // Counters are refreshed and the rover list is saved before any search is started
                // below.
                AppUtilities.RefreshCounters();
                this.mainWindow.SaveRoversToFile(false, false);
                if (!editing)
                {
                    // A new rover is processed at once only if it was created as queued.
                    if (this.queueCheckBox.IsChecked == true)
                        AppUtilities.ProcessRoverData(this.DataContext as RoverData);
                    AppUtilities.SelectRover(this.DataContext as RoverData);
                }
                if (editing)
                    AppUtilities.SelectRover(this.EditedRover);
                // Stopped rovers and rovers with no searches are not refreshed at all.
                if (filterChanged && this.EditedRover.Status != Statuses.Stopped
                    && this.EditedRover.RoverSearches != null && this.EditedRover.RoverSearches.Count > 0)
                {
                    // If the latest search was added five seconds ago or less, it is not
                    // refreshed.
                    if (System.DateTime.Now - this.EditedRover.LastRoverSearch.DateAdded > new TimeSpan(0, 0, 5))
                        this.EditedRover.LastRoverSearch.UpdateTorrents();
                }
                // Both re-run checks can pass together, so a rover whose action and query both
                // changed gets a torrent refresh and then a full processing run.
                if (searchQueryChanged && this.EditedRover.Status != Statuses.Stopped
                    && this.EditedRover.RoverSearches != null && this.EditedRover.RoverSearches.Count > 0)
                {
                    if (System.DateTime.Now - this.EditedRover.LastRoverSearch.DateAdded > new TimeSpan(0, 0, 5))
                        AppUtilities.ProcessRoverData(this.EditedRover);
                }
                // The main window title and tooltip are updated after the counters and list have
                // changed, and then the dialog closes.
                this.mainWindow.UpdateTitleAndTooltip();
                Close();
            }
        }

        #region *** Error handling ***
        /// <summary>
        /// Every failed rule is collected, one per line, so the user sees all problems in a single
        /// message box. A non-empty Search with Action None and a one-time frequency needs no
        /// further checks.
        /// </summary>
        private bool isInputValid()
        {
            // Null means no error has been found so far, so the first message starts the text and
            // later ones are joined with a newline.
            string msg = null;
            if (string.IsNullOrEmpty((this.DataContext as RoverData).Search))
            {
                msg = "Rover SearchQuery cannot be empty";
            }
            // Season and episode are checked only when adding a recurring rover, because in edit
            // mode those boxes only display the existing search.
            if ((this.DataContext as RoverData).HowOften != HowOftens.Once && !this.editing)
            {
                if (string.IsNullOrEmpty(this.seasonBox.Text))
                {
                    msg = (msg == null ? "Season cannot be empty" : msg + Environment.NewLine + "Season cannot be empty");
                }
                else if (Convert.ToInt32(this.seasonBox.Text) < 1)
                {
                    msg = (msg == null ? "There is a syntax error in Season regular expression, please change it and retry (your ok answer won't be lost)" : msg + Environment.NewLine + "There is a syntax error in Season regular expression, please change it and retry (your ok answer won't be lost)");
                }
                if (string.IsNullOrEmpty(this.episodeBox.Text))
                {
                    msg = (msg == null ? "Episode cannot be empty" : msg + Environment.NewLine + "Episode cannot be empty");
                }
                else if (Convert.ToInt32(this.episodeBox.Text) < 1)
                {
                    msg = (msg == null ? "There is a syntax error in Episode regular expression, please change it and retry (your ok answer won't be lost)" : msg + Environment.NewLine + "There is a syntax error in Episode regular expression, please change it and retry (your ok answer won't be lost)");
                }
            }
            // The manual limit is checked only when an action is set and auto limit is off. For
            // example, with a minimum of 10, entering 5 adds the too-low message.
            if ((this.DataContext as RoverData).Action != Actions.None && !(this.DataContext as RoverData).UseAutoActionLimit)
            {
                if (string.IsNullOrEmpty(this.manualLimitBox.Text))
                {
                    msg = (msg == null ? "How Often Action Limit cannot be empty" : msg + Environment.NewLine + "How Often Action Limit cannot be empty");
                }
                else if (Convert.ToInt32(this.manualLimitBox.Text) < TorrentRover.Properties.Settings.Default.MinManualActionLimit)
                {
                    string tooLow = "How Often Action Limit Is Too Low, Minimum Is " + TorrentRover.Properties.Settings.Default.MinManualActionLimit + ". If you would like to have an action limit lower than this either purchase it from the donate section or change the Torrent Rover.config file to remove the limit!";
                    msg = (msg == null ? tooLow : msg + Environment.NewLine + tooLow);
                }
            }
            // Returning false leaves the dialog open with its current input, so the user can
            // correct it and press OK again.
            if (msg != null)
            {
                MessageBox.Show(msg, "Rover Editor - Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion

        /// <summary>
        /// Moves the values that are not bound into the RoverData. When editing, only the manual
        /// limit is copied; when adding, the status is set and a first search is created as well.
        /// </summary>
        private void storeCurrentFields()
        {
            if (!editing)
            {
                // Stopped is the status for a new rover whose queue box is unchecked, so it does
                // not run until it is started.
                if (queueCheckBox.IsChecked == true)
                    (this.DataContext as RoverData).Status = Statuses.Queued;
                else
                    (this.DataContext as RoverData).Status = Statuses.Stopped;
            }
            // An empty box leaves the stored limit as it was.
            if (!string.IsNullOrEmpty(manualLimitBox.Text))
                (this.DataContext as RoverData).ManualActionLimit = Convert.ToInt32(manualLimitBox.Text);
            if (editing)
                return;
            if ((this.DataContext as RoverData).RoverSearches == null)
                (this.DataContext as RoverData).RoverSearches = new ObservableCollection<RoverSearch>();
            // A new rover gets exactly one starting search. A one-time rover's search has no
            // season or episode, while a recurring one takes the parsed season and episode values.
            if ((this.DataContext as RoverData).HowOften == HowOftens.Once)
            {
                RoverSearch search = new RoverSearch();
                search.ignoreTorrents_CollectionChanged = false;
                (this.DataContext as RoverData).RoverSearches.Add(search);
            }
            else
            {
                RoverSearch search = new RoverSearch();
                search.ignoreTorrents_CollectionChanged = false;
                search.Season = TitleTextExtensions.ParseInt(seasonBox.Text);
                search.Episode = TitleTextExtensions.ParseInt(episodeBox.Text);
                (this.DataContext as RoverData).RoverSearches.Add(search);
            }
        }

        /// <summary>
        /// The rover must be in the list before ranks are changed, so that add-to-top also shifts
        /// it and it can then be set to 1.
        /// </summary>
        private void storeNewRover()
        {
            MainWindow5.rovers.Add(this.DataContext as RoverData);
            if (addToTopCheckBox.IsChecked == true)
            {
                // Example: existing ranks 1, 2 and 3 plus the new rover all go up by one, to 2, 3,
                // 4 and something, and then the new rover is set to 1. Without add-to-top, it gets
                // the count, here 4, which counts itself.
                foreach (RoverData rover in MainWindow5.rovers)
                    rover.Rank += 1;
                (this.DataContext as RoverData).Rank = 1;
            }
            else
                (this.DataContext as RoverData).Rank = MainWindow5.rovers.Count;
            this.mainWindow.roversGrid.SelectedItem = (this.DataContext as RoverData);
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Removes any character that is not a digit and keeps the cursor in the same place.
        /// Example: typing 'a' into "12|34" gives "12a|34", which cleans to "1234", and the cursor
        /// returns to index 2, just before "34".
        /// </summary>
        private void Number_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            // The text after the cursor is taken before cleaning, because cleaning resets the text
            // and the selection.
            string textAfterCursor = textBox.Text.Substring(textBox.SelectionStart);
            textBox.Text = Regex.Replace(textBox.Text, "[^0-9]", string.Empty);
            //-- Put cursor back before the text that followed it.
            textBox.SelectionStart = string.IsNullOrEmpty(textAfterCursor) ? textBox.Text.Length : textBox.Text.LastIndexOf(textAfterCursor);
        }

        #region HOW OFTEN & ACTION STUFF
        /// <summary>
        /// Makes the schedule and limit controls agree with HowOften, Action and
        /// UseAutoActionLimit. It also turns auto limit off wherever it can't apply: for one-time
        /// rovers and when the action is None.
        /// </summary>
        private void ShowHowOften()
        {
            if ((this.DataContext as RoverData).HowOften == HowOftens.Once)
            {
                this.scheduleGroupBox.Visibility = Visibility.Hidden;
                (this.DataContext as RoverData).UseAutoActionLimit = false;
                this.useAutoLimitCheckBox.Visibility = Visibility.Collapsed;
                // A one-time rover with an action always uses a manual limit, so the panel is
                // shown exactly when an action is chosen.
                if ((this.DataContext as RoverData).Action == Actions.None)
                    this.manualLimitPanel.Visibility = Visibility.Collapsed;
                else
                    this.manualLimitPanel.Visibility = Visibility.Visible;
            }
            else
            {
                this.scheduleGroupBox.Visibility = Visibility.Visible;
                //action limit
                if ((this.DataContext as RoverData).Action == Actions.None)
                {
                    (this.DataContext as RoverData).UseAutoActionLimit = false;
                    this.useAutoLimitCheckBox.Visibility = Visibility.Collapsed;
                    this.manualLimitPanel.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // With a recurring action, the auto-limit box is shown, and the manual panel
                    // appears only while auto limit is off.
                    this.useAutoLimitCheckBox.Visibility = Visibility.Visible;
                    if ((this.DataContext as RoverData).UseAutoActionLimit)
                        this.manualLimitPanel.Visibility = Visibility.Collapsed;
                    else
                        this.manualLimitPanel.Visibility = Visibility.Visible;
                }
            }
            // For an edited rover that already has searches, the schedule group is shown or hidden
            // as above but always stays disabled, matching the lock set in EditorLoaded.
            if (this.editing && this.EditedRover.RoverSearches != null && this.EditedRover.RoverSearches.Count > 0)
            {
                if ((this.DataContext as RoverData).HowOften == HowOftens.Once)
                {
                    this.scheduleGroupBox.Visibility = Visibility.Hidden;
                }
                else
                {
                    this.scheduleGroupBox.Visibility = Visibility.Visible;
                    this.scheduleGroupBox.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Each selection handler re-runs the same layout rules, so the visible controls never
        /// depend on which field changed.
        /// </summary>
        private void HowOften_Selected(object sender, SelectionChangedEventArgs e)
        {
            ShowHowOften();
        }

        private void Action_Selected(object sender, SelectionChangedEventArgs e)
        {
            ShowHowOften();
        }

        /// <summary>
        /// Both Checked and Unchecked are routed here, so switching auto limit shows or hides the
        /// manual limit panel.
        /// </summary>
        private void AutoLimit_Changed(object sender, RoutedEventArgs e)
        {
            ShowHowOften();
        }
        #endregion
    }
}
