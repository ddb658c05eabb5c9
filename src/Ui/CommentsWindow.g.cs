namespace Ui {
    
    
    public class CommentsWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        public string TorrentName;
        
        internal System.Windows.Controls.ItemsControl CommentList;
        
        private bool _contentLoaded;
        
        public CommentsWindow(string torrentName) {
            this.InitializeComponent();
            global::Ui.TitleTextExtensions.BindItemsSource(this.CommentList, new System.Collections.ObjectModel.ObservableCollection<TorrentRover.CommentData>(), 354, 307);
            this.TorrentName = torrentName;
            this.Title = TorrentRover.Services.AuthenticateClient.ConcatStrings(this.TorrentName, global::Ui.MainWindow4.LookupString(2046536033), 259, 321);
            this.Loaded += new System.Windows.RoutedEventHandler(this.OnLoaded);
        }
        
        private void OnLoaded(object sender, System.Windows.RoutedEventArgs e) {
            (global::Ui.IntSignConverter.GetItemsSource(this.CommentList, 503, 453) as System.Collections.ObjectModel.ObservableCollection<TorrentRover.CommentData>).CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.OnCommentsChanged);
        }
        
        private void OnCommentsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
            this.Title = this.TorrentName + global::Ui.MainWindow4.LookupString(2046535865) + TorrentRover.RecoverSubscription.GetItemCount(TorrentRover.TorrentData.GetItems(this.CommentList, 165, 149), 802, 855) + ((TorrentRover.RecoverSubscription.GetItemCount(TorrentRover.TorrentData.GetItems(this.CommentList, 832, 880), 214, 163) > 1) ? global::Ui.MainWindow4.LoadCachedString(881668293) : global::Ui.MainWindow4.LookupString(2046536032));
        }
        
        public void InitializeComponent() {
            if (this._contentLoaded) {
                return;
            }
            this._contentLoaded = true;
            System.Uri resourceLocater = new System.Uri(global::Ui.MainWindow4.LoadCachedString(881668314), System.UriKind.Relative);
            global::Ui.SearchWindow.LoadXaml(this, resourceLocater, 773, 894);
        }
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId) {
            case 1:
                this.CommentList = ((System.Windows.Controls.ItemsControl)(target));
                return;
            default:
                this._contentLoaded = true;
                return;
            }
        }
        
        static CommentsWindow() {
            global::Ui.MainWindow4.RegisterResourceResolver();
        }
        
        internal static string GetText(System.Windows.Controls.TextBox textBox, int key1, int key2) {
            return textBox.Text;
        }
        
        internal static int AddGesture(System.Windows.Input.InputGestureCollection gestures, System.Windows.Input.InputGesture gesture, int key1, int key2) {
            return gestures.Add(gesture);
        }
        
        internal static int CountWindows(System.Windows.WindowCollection windows, int key1, int key2) {
            return windows.Count;
        }
        
        internal static string FormatInt(ref int value, string format, int key1, int key2) {
            return value.ToString(format);
        }
        
        internal static void AddMouseEnterHandler(System.Windows.UIElement element, System.Windows.Input.MouseEventHandler handler, int key1, int key2) {
            element.MouseEnter += handler;
        }
    }
}
