#pragma warning disable 1591

namespace Ui {
    
    
    public class MainApplication : System.Windows.Application {
        
        public static int PendingCount;
        
        public static string ActivityLog = string.Empty;
        
        private bool shouldShutdown;
        
        public static bool IsStartupComplete;
        
        public static bool IsLoadingRovers;
        
        public static bool IsSavingRovers;
        
        public static bool IsSyncing;
        
        public static bool IsExiting;
        
        public static bool IsClosedToTray;
        
        public static Hardcodet.Wpf.TaskbarNotification.TaskbarIcon TrayIcon;
        
        public static bool IsTrayNoticeShown;
        
        public static int ProcessedItems;
        
        public static int FailureCount;
        
        private static string currentTrfPath = MainWindow4.DecodeString(1267225618);
        
        public static int RoverCount = -1;
        
        public static System.TimeSpan RetryInterval;
        
        public static int RefreshCount;
        
        public static string LastError;
        
        public static System.DateTime LastCheckTime = System.DateTime.Now;
        
        public static System.DateTime NextCheckTime = System.DateTime.Now;
        
        public static string PendingTrf;

        public static int ErrorCode;

        public static System.DateTime LastActivityTime;

        public static System.DateTime LastSyncTime;

        public static string LatestStableVersion = AppUtilities.GetProductVersion();

        public static string LatestBetaVersion = AppUtilities.GetProductVersion();

        public static string LatestEditionVersion = AppUtilities.GetProductVersion();

        public static string SearchResultsRegex = MainWindow4.DecodeString(1267225875);
        
        public static string CommentsRegex = MainWindow4.LookupString(2046536091);
        
        public static string TorrentTitleRegex = MainWindow4.LoadCachedString(881668243);
        
        public static string TrackersRegex = MainWindow4.DecodeString(1267225874);
        
        public static string FilesRegex = MainWindow4.LookupString(2046536090);
        
        public static string LicensePath = MainWindow4.LoadCachedString(881668240);
        
        public static string PrivacyPath = MainWindow4.DecodeString(1267225873);
        
        public static string ApiPath = MainWindow4.LookupString(2046536093);
        
        private bool contentLoaded;
        
        public MainApplication() {
            AppUtilities.LogTimestamp(MainWindow4.LookupString(2046536085));
            this.DispatcherUnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(this.OnDispatcherUnhandledException);
            if (TorrentRover.Properties.Settings.Default.UpgradeRequired) {
                TorrentRover.Properties.Settings.Default.Upgrade();
                TorrentRover.Properties.Settings.Default.UpgradeRequired = false;
                TorrentRover.Properties.Settings.Default.Save();
            }
            this.CheckRunningInstances();
            AppUtilities.LogTimestamp(MainWindow4.DecodeString(1267225882));
            if (this.shouldShutdown) {
                this.Shutdown();
            }
            else if (TorrentRover.Properties.Settings.Default.IsLegalAccepted) {
                this.StartupUri = new System.Uri(MainWindow4.LoadCachedString(881668249), System.UriKind.Relative);
            }
            else {
                this.StartupUri = new System.Uri(MainWindow4.LoadCachedString(881668254), System.UriKind.Relative);
            }
        }
        
        public static string GetCurrentTrfPath() {
            return currentTrfPath;
        }
        
        public static void ActivateTrf(string value) {
            if (currentTrfPath != value) {
                if (TorrentRover.Properties.Settings.Default.LastTrfActivated == currentTrfPath) {
                    TorrentRover.Properties.Settings.Default.LastTrfActivated = value;
                    TorrentRover.Properties.Settings.Default.Save();
                }
                currentTrfPath = value;
                if ((System.Windows.Application.Current.MainWindow is MainWindow5)) {
                    (System.Windows.Application.Current.MainWindow as MainWindow5).UpdateTitleAndTooltip();
                }
            }
        }
        
        private void CheckRunningInstances() {
            System.Diagnostics.Process current = System.Diagnostics.Process.GetCurrentProcess();
            System.Diagnostics.Process[] processByNameArray = System.Diagnostics.Process.GetProcessesByName(current.ProcessName);
            System.Collections.ObjectModel.ObservableCollection<System.Diagnostics.Process> processByNameCollection = AppUtilities.FindMatchingProcesses(current, processByNameArray);
            string[] args = System.Environment.GetCommandLineArgs();
            if ((args.Length > 1)) {
                if (args[1] == MainWindow4.LookupString(2046536084)) {
                    ActivateTrf(null);
                    return;
                }
                System.IO.FileInfo trfFile = new System.IO.FileInfo(args[1]);
                if (processByNameCollection.Count > 1) {
                    if (System.Linq.Enumerable.Contains(TorrentRover.Properties.Settings.Default.OpenTrfs.Split(new char[] { '|' }), trfFile.FullName)) {
                        TorrentRover.Properties.Settings.Default.TrfToActivate = trfFile.FullName;
                        TorrentRover.Properties.Settings.Default.Save();
                        this.shouldShutdown = true;
                        return;
                    }
                    ActivateTrf(trfFile.FullName);
                    return;
                }
                if (!string.IsNullOrEmpty(TorrentRover.Properties.Settings.Default.OpenTrfs)) {
                    TorrentRover.Properties.Settings.Default.OpenTrfs = null;
                    TorrentRover.Properties.Settings.Default.Save();
                }
                ActivateTrf(trfFile.FullName);
                return;
            }
            if (processByNameCollection.Count > 1) {
                if (System.Windows.MessageBox.Show(MainWindow4.DecodeString(1267225881), MainWindow4.LoadCachedString(881668255), System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.Yes) == System.Windows.MessageBoxResult.Yes) {
                    this.shouldShutdown = true;
                    try {
                        System.Diagnostics.Process.Start(processByNameCollection[0].MainModule.FileName, MainWindow4.LookupString(2046536084));
                    }
                    catch (System.Exception e) {
                        AppUtilities.SendExceptionReport(e, MainWindow4.DecodeString(1267225880), true);
                        throw;
                    }
                    return;
                }
                TorrentRover.Properties.Settings.Default.TrfToActivate = TorrentRover.Properties.Settings.Default.LastTrfActivated;
                TorrentRover.Properties.Settings.Default.Save();
                this.shouldShutdown = true;
                return;
            }
            if (!(string.IsNullOrEmpty(TorrentRover.Properties.Settings.Default.OpenTrfs))) {
                TorrentRover.Properties.Settings.Default.OpenTrfs = null;
                TorrentRover.Properties.Settings.Default.Save();
            }
            ActivateTrf(TorrentRover.Properties.Settings.Default.LastTrfClosed);
        }
        
        public void OnDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e) {
            if ((System.Windows.Application.Current.MainWindow is MainWindow5)) {
                if ((TrayIcon != null)) {
                    TrayIcon.Visibility = System.Windows.Visibility.Collapsed;
                    TrayIcon.Dispose();
                }
                AppUtilities.UpdateOpenTrfs(GetCurrentTrfPath());
                TorrentRover.Properties.Settings.Default.LastTrfClosed = (RoverCount > 0 ? GetCurrentTrfPath() : null);
                TorrentRover.Properties.Settings.Default.Save();
            }
            if (AppUtilities.IsUpdateAvailable() && !IsStartupComplete) {
                TorrentRover.Properties.Settings.Default.LastTrfClosed = null;
                TorrentRover.Properties.Settings.Default.Save();
                System.Windows.MessageBox.Show(MainWindow4.LoadCachedString(881668252), MainWindow4.LookupString(2046536087), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.OK);
            }
            else if (AppUtilities.IsUpdateAvailable()) {
                System.Windows.MessageBox.Show(MainWindow4.LookupString(2046536086), MainWindow4.DecodeString(1267225879), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.OK);
            }
            try {
                double.Parse(MainWindow4.DecodeString(1267225878));
                double.Parse(MainWindow4.LoadCachedString(881668253));
            }
            catch (System.Exception numberEx) {
                AppUtilities.SendExceptionReport(numberEx, MainWindow4.LoadCachedString(881668242), false);
            }
            try {
                System.DateTime.Parse(MainWindow4.DecodeString(1267225877));
            }
            catch (System.Exception dateEx) {
                AppUtilities.SendExceptionReport(dateEx, MainWindow4.DecodeString(1267225876), false);
            }
            AppUtilities.SendExceptionReport(e.Exception, MainWindow4.LookupString(2046536089), true);
        }
        
        public void InitializeComponent() {
            if (contentLoaded) {
                return;
            }
            contentLoaded = true;
            System.Uri resourceLocater = new System.Uri(MainWindow4.LookupString(2046536088), System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        [System.STAThreadAttribute()]
        public static void Main() {
            MainWindow4.RegisterResourceResolver();
            MainApplication app = new MainApplication();
            app.InitializeComponent();
            app.Run();
        }
    }
}

#pragma warning restore 1591
