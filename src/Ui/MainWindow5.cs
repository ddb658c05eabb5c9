using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Xml.Serialization;
using System.Windows.Shell;
using TorrentRover;
using DataGrid = System.Windows.Controls.DataGrid;
using DataGridColumn = System.Windows.Controls.DataGridColumn;
using DataGridComboBoxColumn = System.Windows.Controls.DataGridComboBoxColumn;
using DataGridSortingEventHandler = System.Windows.Controls.DataGridSortingEventHandler;

namespace Ui
{
    public partial class MainWindow5 : Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        #region field(s)

        /// <summary>
        /// Static backing store for the rovers property, so every window instance reads and
        /// replaces the same collection.
        /// </summary>
        private static ObservableCollection<RoverData> roverCache;
        /// <summary>
        /// Static subscriber list used by NotifyPropertyChanged; when it is null, change
        /// notifications are silently dropped.
        /// </summary>
        private static PropertyChangedEventHandler propertyChangedHandler;
        private System.Windows.Forms.Timer refreshTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Remembers the last valid column of the torrent grid's current cell; it is left unchanged
        /// when the current cell becomes invalid, so it keeps the previous column.
        /// </summary>
        private DataGridColumn torrentCellColumn;
        /// <summary>
        /// Same as torrentCellColumn, but for the rovers grid, updated by OnRoverCellChanged.
        /// </summary>
        private DataGridColumn roverCellColumn;
        private bool exitConfirmed;
        private bool closeImmediately;
        private bool hasPendingAction;
        private bool closeCollectionPending;
        private bool loadPending;
        private string pendingLoadPath;
        /// <summary>
        /// The internal element fields below are assigned when the markup is connected during
        /// InitializeComponent, so they are null until the constructor's call to it returns.
        /// </summary>
        internal MainWindow5 mainWindow;
        internal TaskbarItemInfo taskbarInfo;
        internal System.Windows.Controls.Menu mainMenu;
        internal MenuItem editRoverMenuItem;
        internal MenuItem DeleteMenuItem;
        internal MenuItem runSearchMenuItem;
        internal MenuItem deleteSearchMenuItem;
        internal MenuItem downloadTorrentMenuItem;
        internal Grid toolBarGrid;
        internal ToolBar MainToolBar;
        internal Button addButton;
        internal Button removeButton;
        internal Button startButton;
        internal Button stopButton;
        internal Button refreshButton;
        internal Button closeRoversButton;
        internal Button upButton;
        internal Button downButton;
        internal Button settingsButton;
        internal Button webSearch1Button;
        internal Button webSearch2Button;
        internal Button webSearch3Button;
        internal MenuItem googleSearchMenuItem;
        internal Button googleSearchButton;
        internal Button webSearch4Button;
        internal Button spinnerButton;
        internal System.Windows.Shapes.Path spinnerPath;
        internal System.Windows.Controls.TextBox searchBox;
        internal System.Windows.Controls.ComboBox categoryBox;
        internal Button quickAddButton;
        internal Grid categoryListGrid;
        internal System.Windows.Controls.ListBox roverListBox;
        internal TextBlock totalCountText;
        internal TextBlock queuedCountText;
        internal TextBlock idleCountText;
        internal TextBlock finishedCountText;
        internal TextBlock waitingCountText;
        internal TextBlock newCountText;
        internal TextBlock currentCountText;
        internal TextBlock lateCountText;
        internal TextBlock otherCountText;
        internal TextBlock category1CountText;
        internal TextBlock category2CountText;
        internal TextBlock category3CountText;
        internal TextBlock category4CountText;
        internal TextBlock category5CountText;
        internal TextBlock category6CountText;
        internal TextBlock category7CountText;
        internal TextBlock category8CountText;
        internal TextBlock category9CountText;
        internal TextBlock category10CountText;
        internal TextBlock category11CountText;
        internal TextBlock category12CountText;
        internal System.Windows.Controls.GridSplitter leftSplitter;
        internal DataGrid roversGrid;
        internal DataGridComboBoxColumn roverCategoryColumn;
        internal DataGridComboBoxColumn roverActionColumn;
        internal System.Windows.Controls.GridSplitter rightSplitter;
        internal Grid bottomGrid;
        internal ToolBar SearchToolBar;
        internal Button previousSeasonButton;
        internal Button runSearchButton;
        internal Button deleteSearchButton;
        internal Button previousEpisodeButton;
        internal Button nextEpisodeButton;
        internal Button nextSeasonButton;
        internal System.Windows.Controls.ComboBox searchComboBox;
        internal TextBlock pagesFetchedText;
        internal TextBlock countLabelText;
        internal TextBlock statusLabelText;
        internal TextBlock pagesTotalText;
        internal DataGrid torrentGrid;
        internal ToolBar TorrentToolBar;
        internal Button downloadTorrentButton;
        internal System.Windows.Shapes.Path downloadTorrentIconPath;
        internal Button deleteTorrentButton;
        internal Button unfinishTorrentButton;
        internal Button torrentFilesButton;
        internal Button torrentCommentsButton;
        internal Grid StatusBarGrid;
        internal TextBlock lastCheckText;
        internal TextBlock failureCountText;
        internal TextBlock processedCountText;
        internal CheckBox EnabledCheckBox;
        internal CheckBox ActiveCheckBox;
        internal TextBlock StatusText2;
        internal TextBlock optionsLabelText5;
        internal TextBlock TimeText;
        internal Button detailsButton;
        internal Button retryButton;
        internal Grid GettingStartedGrid;
        internal CheckBox GettingStartedCheckBox;
        private bool contentLoaded;
        private static PostSetServerVars postSetServerVars;

        public delegate void PostSetServerVars(bool flag);

        public delegate void PostSetIHRegexes();

        #endregion field(s)

        #region .ctor

        /// <summary>
        /// Wires the window together in a required order: InitializeComponent runs first so that
        /// every element field used afterwards is assigned, then focus, key, selection, sorting and
        /// lifetime handlers are attached, and finally the tray logic runs once for the starting
        /// window state. Timestamps are logged before and after so the cost of construction can be
        /// measured.
        /// </summary>
        public MainWindow5()
        {

            // The logged text comes from a MainWindow4 string lookup keyed by a number; the key is
            // passed as it stands.
            AppUtilities.LogTimestamp(MainWindow4.DecodeString(1267225658));

            // Must run before any handler is attached below, because those lines dereference
            // element fields that are only set here; subscribing earlier would throw
            // NullReferenceException.
            InitializeComponent();

            AppUtilities.LogTimestamp(MainWindow4.LookupString(2046535777));
            // Each of the three lists rewrites the shared menu's shortcut texts when it gains
            // focus, so the menu shows the gestures that apply to whichever list has focus.
            roversGrid.GotFocus += new RoutedEventHandler(ApplyRoverMenuTexts);
            searchComboBox.GotFocus += new RoutedEventHandler(ApplySearchMenuTexts);
            torrentGrid.GotFocus += new RoutedEventHandler(ApplyTorrentMenuTexts);
            // The two numeric arguments are passed through to AttachKeyHandler unchanged, and each
            // attached control uses its own pair.
            SettingsWindow.AttachKeyHandler(roversGrid, new KeyEventHandler(OnRoverGridKeyDown), 246, 171);
            SettingsWindow.AttachKeyHandler(torrentGrid, new KeyEventHandler(OnTorrentGridKeyDown), 857, 772);
            SettingsWindow.AttachKeyHandler(searchComboBox, new KeyEventHandler(OnSearchListKeyDown), 735, 641);
            Loaded += new RoutedEventHandler(OnWindowLoaded);
            Closing += new CancelEventHandler(HandleWindowClosing);
            roversGrid.Sorting += new DataGridSortingEventHandler(OnDataGridSorting);
            torrentGrid.Sorting += new DataGridSortingEventHandler(OnTorrentGridSorting);
            // The search box and category box also get key handlers, with the same two numbers in
            // swapped order.
            SettingsWindow.AttachKeyHandler(searchBox, new KeyEventHandler(OnSearchKeyDown), 175, 241);
            SettingsWindow.AttachKeyHandler(categoryBox, new KeyEventHandler(OnCategoryBoxKeyDown), 241, 175);
            // The quick-add button reuses the general add handler, so both paths share one add
            // routine.
            this.quickAddButton.Click += new RoutedEventHandler(OnAddButtonClick);

            roversGrid.SelectionChanged += new SelectionChangedEventHandler(OnShowSelectionChanged);
            roversGrid.CurrentCellChanged += new EventHandler<EventArgs>(OnRoverCellChanged);
            searchComboBox.SelectionChanged += new SelectionChangedEventHandler(OnSearchSelectionChanged);
            torrentGrid.CurrentCellChanged += new EventHandler<EventArgs>(OnTorrentCellChanged);
            roverListBox.SelectionChanged += new SelectionChangedEventHandler(OnRoverSelectionChanged);
            // InitializeTray runs on every minimize, maximize or restore, and the direct call
            // below runs it once for the initial state with null sender and arguments, so it must
            // accept nulls.
            StateChanged += new EventHandler(InitializeTray);

            InitializeTray(null, null);

            AppUtilities.LogTimestamp(MainWindow4.DecodeString(1267225657));
        }

        #endregion .ctor

        #region properties

        [XmlElement]
        public static ObservableCollection<RoverData> rovers
        {
            get { return roverCache; }
            set
            {
                // Notification is raised only when a different collection instance is assigned;
                // reassigning the same instance does nothing, and adds or removes inside the
                // collection are reported by the collection itself, not here.
                if (!ReferenceEquals(roverCache, value))
                {
                    roverCache = value;
                    // The property name reported to listeners is looked up through MainWindow4 by
                    // a numeric key.
                    NotifyPropertyChanged(MainWindow4.LoadCachedString(881668486));
                }
            }
        }

        #endregion properties

        #region method(s)

        /// <summary>
        /// Static, so listeners receive null as the sender and must identify the change by the
        /// property name alone.
        /// </summary>
        private static void NotifyPropertyChanged(string propertyName)
        {
            // Copying the handler into a local first means the null check and the invocation see
            // the same delegate, even if another thread clears the field in between.
            PropertyChangedEventHandler handler = propertyChangedHandler;
            if (handler != null)
            {
                handler(null, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Focus is moved to the rovers grid only when a rover is selected and the search box does
        /// not have focus, so typing in the search box is not interrupted.
        /// </summary>
        private void ScheduleRoverCellFocus()
        {
            if (roversGrid.SelectedItem != null && !CommentControl.IsElementFocused(searchBox, 584, 542))
            {
                // BeginInvoke queues FocusRoverCell to run after the current dispatcher work
                // finishes, instead of changing focus in the middle of the event that triggered
                // this.
                Application.Current.Dispatcher.BeginInvoke(new Action(this.FocusRoverCell));
            }
        }

        private void OnTorrentCellChanged(object sender, EventArgs e)
        {
            var currentCell = torrentGrid.CurrentCell;

            if (currentCell.IsValid && currentCell.Column != null)
            {
                this.torrentCellColumn = torrentGrid.CurrentCell.Column;
            }
        }

        private void OnRoverCellChanged(object sender, EventArgs e)
        {
            var currentCell = roversGrid.CurrentCell;

            if (currentCell.IsValid && currentCell.Column != null)
            {
                this.roverCellColumn = roversGrid.CurrentCell.Column;
            }
        }

        /// <summary>
        /// The torrent-list variant is the only one of the three that sets a gesture for the
        /// download item; the rover and search variants clear it to an empty string.
        /// </summary>
        private void ApplyTorrentMenuTexts(object sender, RoutedEventArgs e)
        {
            this.downloadTorrentMenuItem.InputGestureText = MainWindow4.LoadCachedString(881668487);
            this.runSearchMenuItem.InputGestureText = MainWindow4.DecodeString(1267225656);
            this.DeleteMenuItem.InputGestureText = MainWindow4.LookupString(2046535776);
            this.deleteSearchMenuItem.InputGestureText = MainWindow4.LoadCachedString(881668484);
            this.editRoverMenuItem.InputGestureText = MainWindow4.DecodeString(1267225655);
        }

        private void ApplySearchMenuTexts(object sender, RoutedEventArgs e)
        {
            this.runSearchMenuItem.InputGestureText = MainWindow4.DecodeString(1267225654);
            this.downloadTorrentMenuItem.InputGestureText = string.Empty;
            this.DeleteMenuItem.InputGestureText = MainWindow4.LoadCachedString(881668485);
            this.deleteSearchMenuItem.InputGestureText = MainWindow4.DecodeString(1267225653);
            this.editRoverMenuItem.InputGestureText = MainWindow4.LookupString(2046535779);
        }

        private void ApplyRoverMenuTexts(object sender, RoutedEventArgs e)
        {
            this.DeleteMenuItem.InputGestureText = MainWindow4.LookupString(2046535778);
            this.runSearchMenuItem.InputGestureText = MainWindow4.LoadCachedString(881668506);
            this.downloadTorrentMenuItem.InputGestureText = string.Empty;
            this.deleteSearchMenuItem.InputGestureText = MainWindow4.LookupString(2046535781);
            this.editRoverMenuItem.InputGestureText = MainWindow4.LoadCachedString(881668507);
        }

        /// <summary>
        /// Delete removes the selected rovers, and Return opens one edit window for each selected
        /// rover. Setting Handled in both cases keeps the DataGrid's own Delete and Enter behaviour
        /// from also running; with no selection the key falls through to the grid.
        /// </summary>
        private void OnRoverGridKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (roversGrid != null && roversGrid.SelectedItems.Count > 0)
                {
                    e.Handled = true;
                    // Passes the grid's sender and a null event-args object, so DeleteRover must
                    // not rely on its second parameter.
                    DeleteRover(sender, null);
                }
            }

            if (e.Key == Key.Return)
            {
                if (roversGrid != null && roversGrid.SelectedItems.Count > 0)
                {
                    e.Handled = true;
                    // Each selected item is cast to RoverData, so the grid must contain only
                    // RoverData rows or the loop throws InvalidCastException.
                    foreach (RoverData rover in roversGrid.SelectedItems)
                    {
                        AppUtilities.ShowOwnedWindow(new SubscriptionEditWindow(rover), this);
                    }
                }
            }
        }

        /// <summary>
        /// Delete removes the selected saved search, except for the entry at index 0, which is
        /// never deleted this way; with no selection nothing happens. Handled is not set here, so
        /// the key keeps routing.
        /// </summary>
        private void OnSearchListKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (searchComboBox != null)
                {
                    if (searchComboBox.SelectedItem != null && searchComboBox.SelectedIndex != 0)
                    {
                        ExecuteDeleteSearch(sender, null);
                    }
                }
            }
        }

        /// <summary>
        /// Delete removes the selected torrents, and Return starts a download for each selected
        /// torrent. Handled is set only when there is a selection, and the true flag is passed to
        /// every BeginDownload call.
        /// </summary>
        private void OnTorrentGridKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (torrentGrid != null)
                {
                    if (torrentGrid.SelectedItems.Count > 0)
                    {
                        e.Handled = true;
                        DeleteSelectedTorrents(sender, null);
                    }
                }
            }

            if (e.Key == Key.Return)
            {
                if (torrentGrid != null)
                {
                    if (torrentGrid.SelectedItems.Count > 0)
                    {
                        e.Handled = true;
                        // As in the rovers grid, each selected row is cast, here to TorrentData; a
                        // row of any other type would throw.
                        foreach (TorrentData torrent in torrentGrid.SelectedItems)
                        {
                            AppUtilities.BeginDownload(torrent, true);
                        }
                    }
                }
            }
        }
        #endregion method(s)
    }
}
