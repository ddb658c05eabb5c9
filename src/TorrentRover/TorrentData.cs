/*
 * Holds one torrent search result for data binding and XML storage. Most stored properties raise a
 * notification only when the value changes, while Parent and IsFinished raise one on every
 * assignment. Each notification goes through OnPropertyChanged, which first runs
 * HandlePropertyChange for follow-up work, then passes the name to the parent search through
 * UpdateFromChild, and then raises PropertyChanged. XmlIgnore keeps runtime-only and derived
 * values out of the saved XML, and the ShouldSerialize methods leave out default values. Derived
 * getters such as BackgroundOpacity, SeedsToLeechersRatio and ForegroundColor are worked out again
 * on every read from the fields, the parent's search text and the application settings.
 */
using System;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using System.ComponentModel;
using Ui;

namespace TorrentRover
{
    public partial class TorrentData : INotifyPropertyChanged
    {
        /// <summary>
        /// Returns Title, so list and text displays show the title, which is null until it is set.
        /// </summary>
        public override string ToString()
        {
            return Title;
        }

        #region Properties

        [XmlIgnore]
        public double BackgroundOpacity
        {
            get
            {
                // Without a parent search there are no words to match, so the row gets no
                // highlight.
                if (Parent == null)
                    return 0;
                if (!Properties.Settings.Default.HighlightTorrents)
                    return 0;

                double opacity = 0;
                // The word count is capped at three, so the weight is 1 for one word, 0.5 for two
                // and 0.25 for three or more. Split keeps empty entries, so the search "a  b" with
                // a double space counts as three and gets weight 0.25, although the loop skips the
                // empty entry. If "a b" matches both words the result is 0.5 + 0.5 = 1.0, and four
                // matching words give 4 × 0.25 = 1.0.
                int watchs = Parent.Search.Split(' ').Length > 3 ? 3 : Parent.Search.Split(' ').Length;
                double weight = 2.0 / Math.Pow(2, watchs);
                foreach (string watch in Parent.Search.Split(' '))
                {
                    if (String.IsNullOrWhiteSpace(TitleTextExtensions.TrimText(watch)))
                        continue;
                    if (TitleTextExtensions.MatchesReleaseTitle(Title, watch))
                    {
                        // In unweighted mode the first matching word ends the loop with a fixed
                        // 0.5, whatever the number of words.
                        if (!Properties.Settings.Default.HighlightTorrentsWeighted)
                            return .5;
                        opacity += weight;
                    }
                }
                return opacity;
            }
        }

        [XmlIgnore]
        public RoverSearch Parent
        {
            get { return _Parent; }
            // The notification is raised even when the same parent is assigned again, and
            // OnPropertyChanged passes "Parent" to the new parent's UpdateFromChild.
            set { _Parent = value; OnPropertyChanged("Parent"); }
        }
        private RoverSearch _Parent;

        // DownloadIsoHuntAnon
        [XmlIgnore]
        public string DownloadIsoHuntAnon
        {
            // The URL joins the GUID with the parent's search text, which ReplaceText changes
            // using two strings from MainWindow4. It reads Parent.Search, so Parent must be set
            // before this or any of the following link properties is read.
            get { return "http://isohunt.com/download/" + GUID + "/" + TitleTextExtensions.ReplaceText(Parent.Search, MainWindow4.LoadCachedString(881668437), MainWindow4.LookupString(2046535858)) + "/"; }
        }

        // DownloadIsoHunt
        [XmlIgnore]
        public string DownloadIsoHunt
        {
            get { return "http://torrents.isohunt.com/download/" + GUID + "/" + TitleTextExtensions.ReplaceText(Parent.Search, MainWindow4.DecodeString(1267225814), MainWindow4.LoadCachedString(881668436)) + "/"; }
        }

        // SummaryIsoHuntAnon
        [XmlIgnore]
        public string SummaryIsoHuntAnon
        {
            get { return "http://isohunt.com/torrent_details/" + GUID + "/" + TitleTextExtensions.ReplaceText(Parent.Search, MainWindow4.LookupString(2046535837), MainWindow4.DecodeString(1267225815)) + MainWindow4.LookupString(2046536097); }
        }

        // SummaryIsoHunt
        [XmlIgnore]
        public string SummaryIsoHunt
        {
            get { return "http://torrents.isohunt.com/torrent_details/" + GUID + "/" + TitleTextExtensions.ReplaceText(Parent.Search, MainWindow4.LoadCachedString(881668437), MainWindow4.LookupString(2046535858)) + "/title"; }
        }

        // CommentsIsoHuntAnon
        [XmlIgnore]
        public string CommentsIsoHuntAnon
        {
            get { return "http://isohunt.com/torrent_details/" + GUID + "/" + TitleTextExtensions.ReplaceText(Parent.Search, MainWindow4.DecodeString(1267225814), MainWindow4.LoadCachedString(881668436)) + "?tab=comments"; }
        }

        // Rank
        private int _Rank;
        /// <summary>
        /// Rank, IsBestTorrent and Points are XmlIgnore, so they are not saved and start at their
        /// defaults after each load.
        /// </summary>
        [XmlIgnore]
        public int Rank
        {
            get { return _Rank; }
            set { if (value != _Rank) { _Rank = value; OnPropertyChanged("Rank"); } }
        }

        // IsBestTorrent
        private bool _IsBestTorrent;
        [XmlIgnore]
        public bool IsBestTorrent
        {
            get { return _IsBestTorrent; }
            set { if (value != _IsBestTorrent) { _IsBestTorrent = value; OnPropertyChanged("IsBestTorrent"); } }
        }

        private int _Points;
        [XmlIgnore]
        public int Points
        {
            get { return _Points; }
            set { if (value != _Points) { _Points = value; OnPropertyChanged("Points"); } }
        }

        // Age
        [XmlIgnore]
        public TimeSpan Age
        {
            // DateUploaded starts as the default DateTime, which is DateTime.MinValue, so a result
            // with no upload date shows a very large age.
            get { return DateTime.UtcNow.Subtract(DateUploaded); }
        }

        // SeedsToLeechersRatio
        [XmlIgnore]
        public double SeedsToLeechersRatio
        {
            // int.MinValue in Seeders or Leechers marks an unknown count, and the result is then
            // double.MinValue. Otherwise the quotient is rounded to two places, so 10 seeders and
            // 4 leechers give 2.5; zero leechers count as one.
            get
            {
                if (Seeders == int.MinValue)
                    return double.MinValue;
                if (Leechers == int.MinValue)
                    return double.MinValue;
                return Math.Round((double)Seeders / Math.Max(Leechers, 1), 2);
            }
        }

        // ForegroundColor
        [XmlIgnore]
        public Color ForegroundColor
        {
            get
            {
                // There are three states: true and false each get a status color, and null,
                // meaning no outcome yet, stays black.
                if (IsFinished == true)
                    return SearchWindow.GetStatusColor(236, 168);
                else if (IsFinished != null)
                    return SearchWindow.GetStatusColor(412, 479);
                else
                    return Colors.Black;
            }
        }

        // SiteImage
        public BitmapImage SiteImage
        {
            get
            {
                // A new BitmapImage is made from an application pack resource on every read. The
                // default null is returned for unknown, which the Site setter never stores.
                switch (Site)
                {
                    case Sites.isoHunt:
                        return new BitmapImage(new Uri("pack://application:,,,/Images/isoHunt_16.png"));

                    case Sites.thePirateBay:
                        return new BitmapImage(new Uri("pack://application:,,,/Images/thePirateBay_16.png"));

                    case Sites.bTJunkie:
                        return new BitmapImage(new Uri("pack://application:,,,/Images/bTJunkie_16.png"));

                    case Sites.kickAssTorrents:
                        return new BitmapImage(new Uri("pack://application:,,,/Images/kickAssTorrents_16.png"));
                }
                return null;
            }
        }

        // Site
        private Sites _Site = Sites.isoHunt;
        public Sites Site
        {
            get { return _Site; }
            set
            {
                // Any unknown value is stored as isoHunt, so Site always holds one of the four
                // real sites.
                if (value == Sites.unknown)
                    value = Sites.isoHunt;
                if (value != _Site) { _Site = value; OnPropertyChanged("Site"); }
            }
        }
        /// <summary>
        /// XmlSerializer calls ShouldSerialize&lt;Name&gt; to decide whether to write a property.
        /// Leaving out isoHunt works because a missing element loads back as the field default,
        /// isoHunt.
        /// </summary>
        public bool ShouldSerializeSite()
        {
            if (Site == Sites.isoHunt)
                return false;
            return true;
        }

        // IsDownloading
        private bool _IsDownloading = false;
        /// <summary>
        /// IsDownloading is not saved, and HandlePropertyChange clears it each time IsFinished is
        /// assigned.
        /// </summary>
        [XmlIgnore]
        public bool IsDownloading
        {
            get { return _IsDownloading; }
            set { if (value != _IsDownloading) { _IsDownloading = value; OnPropertyChanged("IsDownloading"); } }
        }

        // Finished
        private bool? _IsFinished = null;
        public bool? IsFinished
        {
            get { return _IsFinished; }
            set
            {
                if (value != _IsFinished)
                {
                    _IsFinished = value;
                }
                // The notification is raised even when the value is unchanged. Every assignment,
                // including loading a saved result, reruns the finish handling in HandlePropertyChange.
                OnPropertyChanged("IsFinished");
            }
        }
        public bool ShouldSerializeIsFinished()
        {
            // A null result is left out, so it loads back as null through the field default.
            if (IsFinished == null)
                return false;
            return true;
        }

        // Category
        private string _Category = "unknown";
        public string Category
        {
            get { return _Category; }
            set
            {
                if (value != _Category)
                {
                    _Category = value;
                    OnPropertyChanged("Category");
                }
            }
        }
        public bool ShouldSerializeCategory()
        {
            // "unknown" matches the field default, so leaving it out changes nothing when the data
            // is loaded.
            if (Category == "unknown")
                return false;
            return true;
        }

        // SubCategory
        private string _SubCategory = null;
        public string SubCategory
        {
            get { return _SubCategory; }
            set
            {
                if (value != _SubCategory)
                {
                    _SubCategory = value;
                    OnPropertyChanged("SubCategory");
                }
            }
        }
        public bool ShouldSerializeSubCategory()
        {
            // A null, empty or whitespace subcategory is not written, so it loads back as null.
            if (String.IsNullOrWhiteSpace(SubCategory))
                return false;
            return true;
        }

        // DisplayCategory
        [XmlIgnore]
        public string DisplayCategory
        {
            get
            {
                // A category and subcategory are joined with a hyphen and then a suffix string
                // from MainWindow4. A category that is only whitespace fails this test but is
                // returned as it is below, while null or empty gives String.Empty.
                if (!String.IsNullOrWhiteSpace(Category))
                {
                    if (!String.IsNullOrWhiteSpace(SubCategory))
                        return Category + "-" + SubCategory + MainWindow4.LoadCachedString(881668348);
                    return Category;
                }
                if (!String.IsNullOrEmpty(Category))
                    return Category;
                return String.Empty;
            }
        }

        // DateUploaded
        private DateTime _DateUploaded = new DateTime();
        public DateTime DateUploaded
        {
            get { return _DateUploaded; }
            set
            {
                // DateTime.Equals compares ticks only, so a value that differs only in Kind does
                // not count as a change.
                if (!DateTime.Equals(value, _DateUploaded))
                {
                    _DateUploaded = value;
                    OnPropertyChanged("DateUploaded");
                }
            }
        }
        public bool ShouldSerializeDateUploaded()
        {
            if (DateTime.Equals(DateUploaded, new DateTime()))
                return false;
            return true;
        }

        // Hash
        private string _Hash;
        /// <summary>
        /// Hash is not saved. A change to it raises a DownloadedFile notification through
        /// HandlePropertyChange.
        /// </summary>
        [XmlIgnore]
        public string Hash
        {
            get { return _Hash; }
            set { if (value != _Hash) { _Hash = value; OnPropertyChanged("Hash"); } }
        }

        // GUID
        string _GUID;
        public string GUID
        {
            get { return _GUID; }
            set { if (value != _GUID) { _GUID = value; OnPropertyChanged("GUID"); } }
        }

        // Rating
        int _Rating;
        public int Rating
        {
            get { return _Rating; }
            set { if (value != _Rating) { _Rating = value; OnPropertyChanged("Rating"); } }
        }
        public bool ShouldSerializeRating()
        {
            if (Rating == 0)
                return false;
            return true;
        }

        // NumOfComments
        int _NumOfComments;
        public int NumOfComments
        {
            get { return _NumOfComments; }
            set { if (value != _NumOfComments) { _NumOfComments = value; OnPropertyChanged("NumOfComments"); } }
        }
        public bool ShouldSerializeNumOfComments()
        {
            if (NumOfComments == 0)
                return false;
            return true;
        }

        // Title
        string _Title;
        public string Title
        {
            get { return _Title; }
            set { if (value != _Title) { _Title = value; OnPropertyChanged("Title"); } }
        }

        // NumOfFiles
        int _NumOfFiles;
        public int NumOfFiles
        {
            get { return _NumOfFiles; }
            set { if (value != _NumOfFiles) { _NumOfFiles = value; OnPropertyChanged("NumOfFiles"); } }
        }
        public bool ShouldSerializeNumOfFiles()
        {
            if (NumOfFiles == 0)
                return false;
            return true;
        }

        // FileSizeLong
        long _FileSizeLong = long.MinValue;
        public long FileSizeLong
        {
            get { return _FileSizeLong; }
            // The field starts at long.MinValue and keeps that value until a size is assigned,
            // either directly or through FileSize.
            set { if (value != _FileSizeLong) { _FileSizeLong = value; OnPropertyChanged("FileSizeLong"); } }
        }

        // FileSize
        public string FileSize
        {
            // The getter always returns null, and ShouldSerializeFileSize returns false, so the
            // text form is never written. A size string given to the setter, for example by the
            // XML reader, is parsed by AppUtilities.ParseByteSize into FileSizeLong.
            get
            {
                return null;
            }
            set
            {
                FileSizeLong = AppUtilities.ParseByteSize(value);
            }
        }
        public bool ShouldSerializeFileSize()
        {
            return false;
        }

        // Seeders
        int _Seeders;
        public int Seeders
        {
            get { return _Seeders; }
            set { if (value != _Seeders) { _Seeders = value; OnPropertyChanged("Seeders"); } }
        }
        /// <summary>
        /// Only zero is left out. An int.MinValue marker is still written and comes back on load,
        /// so the ratio stays unknown.
        /// </summary>
        public bool ShouldSerializeSeeders()
        {
            if (Seeders == 0)
                return false;
            return true;
        }

        // Leechers
        int _Leechers;
        public int Leechers
        {
            get { return _Leechers; }
            set { if (value != _Leechers) { _Leechers = value; OnPropertyChanged("Leechers"); } }
        }
        public bool ShouldSerializeLeechers()
        {
            if (Leechers == 0)
                return false;
            return true;
        }
        #endregion Properties

        /// <summary>
        /// BackgroundOpacity has no setter, so this is how bindings are told to read it again after
        /// its inputs change.
        /// </summary>
        public void OnBackgroundOpacityChanged()
        {
            OnPropertyChanged("BackgroundOpacity");
        }

        /// <summary>
        /// This reacts to a property change with follow-up work. It does nothing while
        /// MainApplication.IsLoadingRovers is set or when the main window is not a MainWindow5.
        /// </summary>
        private void HandlePropertyChange(string propertyName)
        {
            // Skipping while rovers load means that loading saved IsFinished values starts no
            // saving, syncing or stopping.
            if (MainApplication.IsLoadingRovers)
                return;
            if (!(Application.Current.MainWindow is MainWindow5))
                return;

            if (propertyName.Equals("IsFinished"))
            {
                // Clearing IsDownloading passes through OnPropertyChanged too, and the Points
                // notification makes bindings read Points again.
                IsDownloading = false;
                OnPropertyChanged("Points");

                if (IsFinished == false)
                {
                    if (Parent != null)
                    {
                        // An unfinished outcome makes the parent search run UpdateTorrents again.
                        Parent.UpdateTorrents();
                    }
                }
                else if (IsFinished == true)
                {
                    AppUtilities.SyncFinishedState(this);
                    AppUtilities.OpenSearchOnNewBest(this);
                    // For a rover set to run once, a finished result sets its status to Stopped.
                    if (Parent != null && Parent.Parent != null && Parent.Parent.HowOften == HowOftens.Once)
                        Parent.Parent.Status = Statuses.Stopped;
                }

                var mainWindow = Application.Current.MainWindow as MainWindow5;
                // Every IsFinished assignment handled here ends by saving the rovers, after the
                // branch work above.
                if (mainWindow != null)
                    mainWindow.SaveRovers(false);
                return;
            }

            if (propertyName.Equals("Hash"))
            {
                PublicOnPropertyChanged("DownloadedFile");
                return;
            }

            // Each of the remaining names raises one dependent notification and then returns.
            if (propertyName.Equals(MainWindow4.DecodeString(1267225600)) || propertyName == "Leechers")
            {
                OnPropertyChanged(MainWindow4.LoadCachedString(881668526));
                return;
            }

            if (propertyName == MainWindow4.LoadCachedString(881668499) || propertyName == "SubCategory")
                OnPropertyChanged(MainWindow4.LookupString(2046536100));
        }

        /// <summary>
        /// Because this goes through OnPropertyChanged, names raised from outside also run
        /// HandlePropertyChange and reach the parent.
        /// </summary>
        public void PublicOnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// HandlePropertyChange runs before the parent and the listeners are told. Its follow-up
        /// notifications, such as Points, therefore reach them before this one does.
        /// </summary>
        private void OnPropertyChanged(string info)
        {
            // A null or blank name skips the follow-up work and the parent but still raises
            // PropertyChanged, which WPF reads as a change to all properties.
            if (!String.IsNullOrWhiteSpace(info))
                HandlePropertyChange(info);
            if (!String.IsNullOrWhiteSpace(info) && Parent != null)
                Parent.UpdateFromChild(info);
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion

        /// <summary>
        /// XmlSerializer writes enum members by name, so renaming a member stops saved data from
        /// loading back into it.
        /// </summary>
        public enum Sites
        {
            isoHunt = 0,
            thePirateBay = 1,
            bTJunkie = 2,
            kickAssTorrents = 3,
            unknown = 4,
        }
    }
}
