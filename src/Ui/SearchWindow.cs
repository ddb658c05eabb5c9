/*
 * Shows a torrent's files and trackers in two grids, titled with the torrent name, and rewrites
 * the title with a file count whenever the files collection changes. The class also holds static
 * helpers that each pass straight to one framework call. Covered calls include event hookup,
 * settings lookup, XAML loading, message boxes, icons, crypto key import, XML serialization and
 * dialog file names. Their two trailing int parameters are not used in the bodies. GetStatusColor
 * differs: it picks a color from the XOR of its two arguments.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Xml.Serialization;
using TorrentRover;
using TorrentRover.Services;
using TorrentRover.Properties;
using System.Security.Cryptography;
using System.Reflection;

namespace Ui
{
    /// <summary>
    /// Interaction logic for SearchWindow.xaml
    /// </summary>
    public partial class SearchWindow : Window
    {
        /// <summary>
        /// Set once in the constructor and used as the prefix of both title forms.
        /// </summary>
        public string TorrentName;

        static SearchWindow()
        {
            MainWindow4.Initialize();
        }

        /// <summary>
        /// Each grid gets its own new empty collection before the title is set. The file-count
        /// handler is only attached in OnLoaded, so changes made before the window loads leave the
        /// title unchanged.
        /// </summary>
        public SearchWindow(string torrentName)
        {
            InitializeComponent();            
            TitleTextExtensions.BindItemsSource(this.FilesGrid, new ObservableCollection<FileData>(), 286, 335);
            TitleTextExtensions.BindItemsSource(this.TrackersGrid, new ObservableCollection<TrackerData>(), 589, 540);            
            this.TorrentName = torrentName;
            this.Title = AuthenticateClient.ConcatStrings(this.TorrentName, MainWindow4.LoadCachedString(881668532), 749, 687);
            this.Loaded += new RoutedEventHandler(this.OnLoaded);
        }

        /// <summary>
        /// The handler is tied to whichever collection is the files grid's items source at load
        /// time. A collection swapped in later is not watched.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ((IntSignConverter.GetItemsSource(this.FilesGrid, 735, 749) as ObservableCollection<FileData>)).CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.OnFilesChanged);
        }
        private void OnFilesChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // The title is built as name, text, file count and a suffix. The first suffix is used
            // only for more than one file; 0 or 1 gets the other.
            this.Title = this.TorrentName + MainWindow4.LookupString(2046535865) + RecoverSubscription.GetItemCount(TorrentData.GetItems(this.FilesGrid, 257, 305), 621, 536) + ((RecoverSubscription.GetItemCount(TorrentData.GetItems(this.FilesGrid, 744, 728), 878, 795) > 1) ? MainWindow4.LoadCachedString(881668533) : MainWindow4.LookupString(2046535864));
        }

        internal static void BindChecked(ToggleButton button, RoutedEventHandler handler, int seed1, int seed2)
        {
            button.Checked += handler;
        }

        /// <summary>
        /// The setting comes back as a plain object, so callers must cast it to the expected type.
        /// </summary>
        internal static object GetSetting(SettingsBase settings, string name, int seed1, int seed2)
        {
            return settings[name];
        }

        internal static void LoadXaml(object component, Uri resourceLocator, int seed1, int seed2)
        {
            Application.LoadComponent(component, resourceLocator);
        }

        internal static MessageBoxResult ShowMessage(string text, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, int seed1, int seed2)
        {
            return System.Windows.MessageBox.Show(text, caption, button, icon, defaultResult);
        }

        internal static void BindClick(ButtonBase button, RoutedEventHandler handler, int seed1, int seed2)
        {
            button.Click += handler;
        }

        internal static System.Windows.Media.Color GetStatusColor(int first, int second)
        {
            // Argument order does not matter. For example, 1 and 66 give 67, so Red; 1 and 69 give
            // 68, so Green; anything else is LightGray.
            switch (second ^ first)
            {
                case 67:
                    return Colors.Red;
                case 68:
                    return Colors.Green;
                default:
                    return Colors.LightGray;
            }
        }

        internal static string GetAssemblyPath(Assembly assembly, int seed1, int seed2)
        {
            return assembly.Location;
        }

        internal static System.Drawing.Icon GetFileIcon(string filePath, int seed1, int seed2)
        {
            return System.Drawing.Icon.ExtractAssociatedIcon(filePath);
        }

        internal static bool IsSameObject(object first, object second, int seed1, int seed2)
        {
            // Compares identity, not Equals, so two distinct but equal strings give false.
            return object.ReferenceEquals(first, second);
        }

        internal static Array GetEnumValues(Type enumType, int seed1, int seed2)
        {
            return Enum.GetValues(enumType);
        }

        internal static void SetCancel(CancelEventArgs args, bool cancel, int seed1, int seed2)
        {
            args.Cancel = cancel;
        }

        internal static void ImportKeyBlob(RSACryptoServiceProvider provider, byte[] keyBlob, int seed1, int seed2)
        {
            // Loads the given CSP blob into the provider as its key.
            provider.ImportCspBlob(keyBlob);
        }

        internal static void SerializeToWriter(XmlSerializer serializer, TextWriter writer, object value, int seed1, int seed2)
        {
            serializer.Serialize(writer, value);
        }

        internal static string[] GetSelectedFiles(System.Windows.Forms.FileDialog dialog, int seed1, int seed2)
        {
            return dialog.FileNames;
        }
    }
}
