namespace TorrentRover.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10" +
        ".0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance;

        static Settings() {
            defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        }

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool IsVisibleToolbar {
            get {
                return ((bool)(this["IsVisibleToolbar"]));
            }
            set {
                this["IsVisibleToolbar"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool IsVisibleDetailedInfo {
            get {
                return ((bool)(this["IsVisibleDetailedInfo"]));
            }
            set {
                this["IsVisibleDetailedInfo"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsVisibleStatusBar {
            get {
                return ((bool)(this["IsVisibleStatusBar"]));
            }
            set {
                this["IsVisibleStatusBar"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsVisibleCategoryList {
            get {
                return ((bool)(this["IsVisibleCategoryList"]));
            }
            set {
                this["IsVisibleCategoryList"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsVisibleMenu {
            get {
                return ((bool)(this["IsVisibleMenu"]));
            }
            set {
                this["IsVisibleMenu"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsLegalAccepted {
            get {
                return ((bool)(this["IsLegalAccepted"]));
            }
            set {
                this["IsLegalAccepted"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool ConfirmOnExit {
            get {
                return ((bool)(this["ConfirmOnExit"]));
            }
            set {
                this["ConfirmOnExit"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ConfirmOnDeleteRover {
            get {
                return ((bool)(this["ConfirmOnDeleteRover"]));
            }
            set {
                this["ConfirmOnDeleteRover"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ConfirmOnDeleteRoverSearch {
            get {
                return ((bool)(this["ConfirmOnDeleteRoverSearch"]));
            }
            set {
                this["ConfirmOnDeleteRoverSearch"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool ConfirmOnUnfinishTorrent {
            get {
                return ((bool)(this["ConfirmOnUnfinishTorrent"]));
            }
            set {
                this["ConfirmOnUnfinishTorrent"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ConfirmOnDeleteTorrent {
            get {
                return ((bool)(this["ConfirmOnDeleteTorrent"]));
            }
            set {
                this["ConfirmOnDeleteTorrent"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool MinimizeToTray {
            get {
                return ((bool)(this["MinimizeToTray"]));
            }
            set {
                this["MinimizeToTray"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CloseToTray {
            get {
                return ((bool)(this["CloseToTray"]));
            }
            set {
                this["CloseToTray"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool AlwaysShowTray {
            get {
                return ((bool)(this["AlwaysShowTray"]));
            }
            set {
                this["AlwaysShowTray"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool SingleClickTrayToOpen {
            get {
                return ((bool)(this["SingleClickTrayToOpen"]));
            }
            set {
                this["SingleClickTrayToOpen"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool QueueRover {
            get {
                return ((bool)(this["QueueRover"]));
            }
            set {
                this["QueueRover"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool AddToTop {
            get {
                return ((bool)(this["AddToTop"]));
            }
            set {
                this["AddToTop"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("TV")]
        public string Label {
            get {
                return ((string)(this["Label"]));
            }
            set {
                this["Label"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("Weekly")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string HowOften {
            get {
                return ((string)(this["HowOften"]));
            }
            set {
                this["HowOften"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("Download")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string Action {
            get {
                return ((string)(this["Action"]));
            }
            set {
                this["Action"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool AutoGenerateAutoActionPointLimit {
            get {
                return ((bool)(this["AutoGenerateAutoActionPointLimit"]));
            }
            set {
                this["AutoGenerateAutoActionPointLimit"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int MinManualActionLimit {
            get {
                return ((int)(this["MinManualActionLimit"]));
            }
            set {
                this["MinManualActionLimit"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("80")]
        public int AutoActionManualPointLimit {
            get {
                return ((int)(this["AutoActionManualPointLimit"]));
            }
            set {
                this["AutoActionManualPointLimit"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4")]
        public int NewLessThanXHours {
            get {
                return ((int)(this["NewLessThanXHours"]));
            }
            set {
                this["NewLessThanXHours"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("24")]
        public int CurrentLessThanXHours {
            get {
                return ((int)(this["CurrentLessThanXHours"]));
            }
            set {
                this["CurrentLessThanXHours"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("168")]
        public int LateLessThanXHours {
            get {
                return ((int)(this["LateLessThanXHours"]));
            }
            set {
                this["LateLessThanXHours"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("0.5")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double NewSearchEveryXHours {
            get {
                return ((double)(this["NewSearchEveryXHours"]));
            }
            set {
                this["NewSearchEveryXHours"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public double CurrentSearchEveryXHours {
            get {
                return ((double)(this["CurrentSearchEveryXHours"]));
            }
            set {
                this["CurrentSearchEveryXHours"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("12")]
        public double LateSearchEveryXHours {
            get {
                return ((double)(this["LateSearchEveryXHours"]));
            }
            set {
                this["LateSearchEveryXHours"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("24")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double VeryLateSearchEveryXHours {
            get {
                return ((double)(this["VeryLateSearchEveryXHours"]));
            }
            set {
                this["VeryLateSearchEveryXHours"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool HidePeerlessTorrents {
            get {
                return ((bool)(this["HidePeerlessTorrents"]));
            }
            set {
                this["HidePeerlessTorrents"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool HideSeedlessTorrents {
            get {
                return ((bool)(this["HideSeedlessTorrents"]));
            }
            set {
                this["HideSeedlessTorrents"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool FilterTitles {
            get {
                return ((bool)(this["FilterTitles"]));
            }
            set {
                this["FilterTitles"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool FilterFileNames {
            get {
                return ((bool)(this["FilterFileNames"]));
            }
            set {
                this["FilterFileNames"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string FilterKeywords {
            get {
                return ((string)(this["FilterKeywords"]));
            }
            set {
                this["FilterKeywords"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowWeeklyTorrentsListOfEpisodes {
            get {
                return ((bool)(this["ShowWeeklyTorrentsListOfEpisodes"]));
            }
            set {
                this["ShowWeeklyTorrentsListOfEpisodes"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool AutoOpenDownloadedTorrents {
            get {
                return ((bool)(this["AutoOpenDownloadedTorrents"]));
            }
            set {
                this["AutoOpenDownloadedTorrents"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string DownloadDirectory {
            get {
                return ((string)(this["DownloadDirectory"]));
            }
            set {
                this["DownloadDirectory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Maximized {
            get {
                return ((bool)(this["Maximized"]));
            }
            set {
                this["Maximized"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1024")]
        public double MainWidth {
            get {
                return ((double)(this["MainWidth"]));
            }
            set {
                this["MainWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("720")]
        public double MainHeight {
            get {
                return ((double)(this["MainHeight"]));
            }
            set {
                this["MainHeight"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string ThemeName {
            get {
                return ((string)(this["ThemeName"]));
            }
            set {
                this["ThemeName"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public int LabelSelectedIndex {
            get {
                return ((int)(this["LabelSelectedIndex"]));
            }
            set {
                this["LabelSelectedIndex"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Video/Movies")]
        public string QuickSearchLabel {
            get {
                return ((string)(this["QuickSearchLabel"]));
            }
            set {
                this["QuickSearchLabel"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("32")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double ButtonSize {
            get {
                return ((double)(this["ButtonSize"]));
            }
            set {
                this["ButtonSize"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string LastTrfClosed {
            get {
                return ((string)(this["LastTrfClosed"]));
            }
            set {
                this["LastTrfClosed"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Shutdown {
            get {
                return ((bool)(this["Shutdown"]));
            }
            set {
                this["Shutdown"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("35")]
        public double lvRRank {
            get {
                return ((double)(this["lvRRank"]));
            }
            set {
                this["lvRRank"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("181")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double lvRSearch {
            get {
                return ((double)(this["lvRSearch"]));
            }
            set {
                this["lvRSearch"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double lvRCategory {
            get {
                return ((double)(this["lvRCategory"]));
            }
            set {
                this["lvRCategory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("70")]
        public double lvRHowOften {
            get {
                return ((double)(this["lvRHowOften"]));
            }
            set {
                this["lvRHowOften"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("61")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double lvRStatus {
            get {
                return ((double)(this["lvRStatus"]));
            }
            set {
                this["lvRStatus"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("62")]
        public double lvRAction {
            get {
                return ((double)(this["lvRAction"]));
            }
            set {
                this["lvRAction"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("61")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double lvRCalcLimit {
            get {
                return ((double)(this["lvRCalcLimit"]));
            }
            set {
                this["lvRCalcLimit"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("77")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double lvRActionLimit {
            get {
                return ((double)(this["lvRActionLimit"]));
            }
            set {
                this["lvRActionLimit"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("42")]
        public double lvRReady {
            get {
                return ((double)(this["lvRReady"]));
            }
            set {
                this["lvRReady"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("135")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double lvRAdded {
            get {
                return ((double)(this["lvRAdded"]));
            }
            set {
                this["lvRAdded"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("135")]
        public double lvRLastRan {
            get {
                return ((double)(this["lvRLastRan"]));
            }
            set {
                this["lvRLastRan"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("135")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double lvRNextRun {
            get {
                return ((double)(this["lvRNextRun"]));
            }
            set {
                this["lvRNextRun"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("35")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double lvTRank {
            get {
                return ((double)(this["lvTRank"]));
            }
            set {
                this["lvTRank"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("353")]
        public double lvTTitle {
            get {
                return ((double)(this["lvTTitle"]));
            }
            set {
                this["lvTTitle"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double lvTIsBest {
            get {
                return ((double)(this["lvTIsBest"]));
            }
            set {
                this["lvTIsBest"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public double lvTPoints {
            get {
                return ((double)(this["lvTPoints"]));
            }
            set {
                this["lvTPoints"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double lvTCategory {
            get {
                return ((double)(this["lvTCategory"]));
            }
            set {
                this["lvTCategory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public double lvTAge {
            get {
                return ((double)(this["lvTAge"]));
            }
            set {
                this["lvTAge"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("80")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double lvTSize {
            get {
                return ((double)(this["lvTSize"]));
            }
            set {
                this["lvTSize"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("51")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double lvTSeeders {
            get {
                return ((double)(this["lvTSeeders"]));
            }
            set {
                this["lvTSeeders"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("56")]
        public double lvTLeechers {
            get {
                return ((double)(this["lvTLeechers"]));
            }
            set {
                this["lvTLeechers"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("43")]
        public double lvTRating {
            get {
                return ((double)(this["lvTRating"]));
            }
            set {
                this["lvTRating"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("70")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double lvTComments {
            get {
                return ((double)(this["lvTComments"]));
            }
            set {
                this["lvTComments"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("40")]
        public double lvTFiles {
            get {
                return ((double)(this["lvTFiles"]));
            }
            set {
                this["lvTFiles"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("58")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double lvTSLRatio {
            get {
                return ((double)(this["lvTSLRatio"]));
            }
            set {
                this["lvTSLRatio"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string lvRColumnOrder {
            get {
                return ((string)(this["lvRColumnOrder"]));
            }
            set {
                this["lvRColumnOrder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string lvTColumnOrder {
            get {
                return ((string)(this["lvTColumnOrder"]));
            }
            set {
                this["lvTColumnOrder"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string lvRSorts {
            get {
                return ((string)(this["lvRSorts"]));
            }
            set {
                this["lvRSorts"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string lvTSorts {
            get {
                return ((string)(this["lvTSorts"]));
            }
            set {
                this["lvTSorts"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool HighlightTorrents {
            get {
                return ((bool)(this["HighlightTorrents"]));
            }
            set {
                this["HighlightTorrents"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool HighlightTorrentsWeighted {
            get {
                return ((bool)(this["HighlightTorrentsWeighted"]));
            }
            set {
                this["HighlightTorrentsWeighted"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool HighlightFiles {
            get {
                return ((bool)(this["HighlightFiles"]));
            }
            set {
                this["HighlightFiles"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool HighlightFilesWeighted {
            get {
                return ((bool)(this["HighlightFilesWeighted"]));
            }
            set {
                this["HighlightFilesWeighted"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("#")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string lvRSortColumn {
            get {
                return ((string)(this["lvRSortColumn"]));
            }
            set {
                this["lvRSortColumn"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("Ascending")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string lvRSortDirection {
            get {
                return ((string)(this["lvRSortDirection"]));
            }
            set {
                this["lvRSortDirection"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("#")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string lvTSortColumn {
            get {
                return ((string)(this["lvTSortColumn"]));
            }
            set {
                this["lvTSortColumn"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("Ascending")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string lvTSortDirection {
            get {
                return ((string)(this["lvTSortDirection"]));
            }
            set {
                this["lvTSortDirection"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string OpenTrfs {
            get {
                return ((string)(this["OpenTrfs"]));
            }
            set {
                this["OpenTrfs"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string TrfToActivate {
            get {
                return ((string)(this["TrfToActivate"]));
            }
            set {
                this["TrfToActivate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowRoversFileInTitle {
            get {
                return ((bool)(this["ShowRoversFileInTitle"]));
            }
            set {
                this["ShowRoversFileInTitle"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowSearchInTitle {
            get {
                return ((bool)(this["ShowSearchInTitle"]));
            }
            set {
                this["ShowSearchInTitle"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowRoversFileInTooltip {
            get {
                return ((bool)(this["ShowRoversFileInTooltip"]));
            }
            set {
                this["ShowRoversFileInTooltip"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool ShowSearchInTooltip {
            get {
                return ((bool)(this["ShowSearchInTooltip"]));
            }
            set {
                this["ShowSearchInTooltip"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool ShowBalloonNotifications {
            get {
                return ((bool)(this["ShowBalloonNotifications"]));
            }
            set {
                this["ShowBalloonNotifications"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowQuickLinkInJumpList {
            get {
                return ((bool)(this["ShowQuickLinkInJumpList"]));
            }
            set {
                this["ShowQuickLinkInJumpList"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool ShowRecentTRFsInJumpList {
            get {
                return ((bool)(this["ShowRecentTRFsInJumpList"]));
            }
            set {
                this["ShowRecentTRFsInJumpList"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowFrequentTRFsInJumpList {
            get {
                return ((bool)(this["ShowFrequentTRFsInJumpList"]));
            }
            set {
                this["ShowFrequentTRFsInJumpList"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CheckForStableVersions {
            get {
                return ((bool)(this["CheckForStableVersions"]));
            }
            set {
                this["CheckForStableVersions"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CheckForBetaVersions {
            get {
                return ((bool)(this["CheckForBetaVersions"]));
            }
            set {
                this["CheckForBetaVersions"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowGettingStarted {
            get {
                return ((bool)(this["ShowGettingStarted"]));
            }
            set {
                this["ShowGettingStarted"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool FirstRun {
            get {
                return ((bool)(this["FirstRun"]));
            }
            set {
                this["FirstRun"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("Enabled")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string Anonymouse {
            get {
                return ((string)(this["Anonymouse"]));
            }
            set {
                this["Anonymouse"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string LastTrfActivated {
            get {
                return ((string)(this["LastTrfActivated"]));
            }
            set {
                this["LastTrfActivated"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowMessageFromTR {
            get {
                return ((bool)(this["ShowMessageFromTR"]));
            }
            set {
                this["ShowMessageFromTR"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("Everything")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string GoogleSearchSetting {
            get {
                return ((string)(this["GoogleSearchSetting"]));
            }
            set {
                this["GoogleSearchSetting"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool UpgradeRequired {
            get {
                return ((bool)(this["UpgradeRequired"]));
            }
            set {
                this["UpgradeRequired"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("40")]
        public double lvTSite {
            get {
                return ((double)(this["lvTSite"]));
            }
            set {
                this["lvTSite"] = value;
            }
        }
    }
}
