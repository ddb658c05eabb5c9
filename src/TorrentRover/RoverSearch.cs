using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Media;
using System.Xml.Serialization;
using Ui;

namespace TorrentRover
{
    /// <summary>
    /// One run of a rover; for a recurring rover, one episode. It holds the torrents found for
    /// that run, ranks them, and tells its rover about the changes the rover derives from.
    /// </summary>
    public class RoverSearch : INotifyPropertyChanged
    {
        /// <summary>
        /// Subscribes to the collection created by the field initializer. A new run is dated now;
        /// a loaded run gets its saved date back from the serializer afterwards.
        /// </summary>
        public RoverSearch()
        {
            Torrents.CollectionChanged += Torrents_CollectionChanged;
            DateAdded = DateTime.Now;
        }

        public override string ToString()
        {
            return Search;
        }

        #region Properties

        /// <summary>
        /// While true, edits of Torrents are not handled; it starts true so that a run being
        /// loaded is not ranked torrent by torrent. WireUpTorrents clears it.
        /// </summary>
        [XmlIgnore]
        public bool ignoreTorrents_CollectionChanged = true;

        [XmlIgnore]
        public RoverData Parent
        {
            get { return _Parent; }
            set { _Parent = value; OnPropertyChanged("Parent"); OnPropertyChanged("Search"); }
        }
        private RoverData _Parent;

        /// <summary>
        /// The rover's search, followed by the season and episode for a recurring rover (HowOften
        /// other than Once), e.g. "name S02E05". Null while the run has no rover.
        /// </summary>
        [XmlIgnore]
        public string Search
        {
            get
            {
                if (Parent == null)
                    return null;
                if (Parent.HowOften == HowOftens.Once)
                    return Parent.Search;
                return Parent.Search + " S" + Season.ToString("00") + "E" + Episode.ToString("00");
            }
        }

        // isoHuntSearch
        [XmlIgnore]
        public string isoHuntSearch
        {
            get { return Search; }
        }

        // Torrents
        private ObservableCollection<TorrentData> _Torrents = new ObservableCollection<TorrentData>();
        public ObservableCollection<TorrentData> Torrents
        {
            get { return _Torrents; }
            set
            {
                if (value != _Torrents)
                {
                    if (_Torrents != null)
                        _Torrents.CollectionChanged -= Torrents_CollectionChanged;
                    _Torrents = value;
                    if (_Torrents != null)
                        _Torrents.CollectionChanged += Torrents_CollectionChanged;
                    OnPropertyChanged("Torrents");
                }
            }
        }

        // Status
        private string _Status;
        public string Status
        {
            get { return _Status; }
            set { if (value != _Status) { _Status = value; OnPropertyChanged("Status"); } }
        }

        // Season
        private int _Season;
        public int Season
        {
            get { return _Season; }
            set { if (value != _Season) { _Season = value; OnPropertyChanged("Season"); OnPropertyChanged("Search"); } }
        }

        // Episode
        private int _Episode;
        public int Episode
        {
            get { return _Episode; }
            set { if (value != _Episode) { _Episode = value; OnPropertyChanged("Episode"); OnPropertyChanged("Search"); } }
        }

        // PagesFetched
        private int _PagesFetched;
        public int PagesFetched
        {
            get { return _PagesFetched; }
            set { if (value != _PagesFetched) { _PagesFetched = value; OnPropertyChanged("PagesFetched"); } }
        }

        // PagesTotal
        private int _PagesTotal;
        public int PagesTotal
        {
            get { return _PagesTotal; }
            set { if (value != _PagesTotal) { _PagesTotal = value; OnPropertyChanged("PagesTotal"); } }
        }

        // DateAdded
        private DateTime _DateAdded;
        public DateTime DateAdded
        {
            get { return _DateAdded; }
            set { if (value != _DateAdded) { _DateAdded = value; OnPropertyChanged("DateAdded"); } }
        }

        // DateLastRan
        private DateTime _DateLastRan;
        /// <summary>
        /// The rover's last-ran date is the latest of its runs, so a change is passed on as
        /// DateLastCompleted.
        /// </summary>
        public DateTime DateLastRan
        {
            get { return _DateLastRan; }
            set { if (value != _DateLastRan) { _DateLastRan = value; OnPropertyChanged("DateLastRan"); OnPropertyChanged("DateLastCompleted"); } }
        }

        // Per-site flags: set when that site's results have come back for the current run.
        [XmlIgnore]
        public bool IHBack { get; set; }
        [XmlIgnore]
        public bool TPBBack { get; set; }
        [XmlIgnore]
        public bool BTJBack { get; set; }
        [XmlIgnore]
        public bool KATBack { get; set; }

        /// <summary>
        /// A run is finished once one of its torrents is finished.
        /// </summary>
        [XmlIgnore]
        public bool IsFinished
        {
            get { return BestFinishedTorrent != null; }
        }

        // The timing states below are exclusive and, taken in this order, cover every run. The age
        // is measured from GetDateToUseForAgeCalcs, in hours, against the LessThanXHours settings.
        [XmlIgnore]
        public bool IsWaiting
        {
            get { return GetAgeInHours() < 0; }
        }

        [XmlIgnore]
        public bool IsNew
        {
            get { return !IsWaiting && GetAgeInHours() < Properties.Settings.Default.NewLessThanXHours; }
        }

        [XmlIgnore]
        public bool IsCurrent
        {
            get { return !IsWaiting && !IsNew && GetAgeInHours() < Properties.Settings.Default.CurrentLessThanXHours; }
        }

        [XmlIgnore]
        public bool IsLate
        {
            get { return !IsWaiting && !IsNew && !IsCurrent && GetAgeInHours() < Properties.Settings.Default.LateLessThanXHours; }
        }

        [XmlIgnore]
        public bool IsVeryLate
        {
            get { return !IsWaiting && !IsNew && !IsCurrent && !IsLate; }
        }

        /// <summary>
        /// The torrent ranked 1 by UpdateTorrents; null when there is none.
        /// </summary>
        [XmlIgnore]
        public TorrentData BestTorrent
        {
            get { return Torrents == null ? null : Torrents.FirstOrDefault(torrent => torrent.Rank == 1); }
        }

        [XmlIgnore]
        public TorrentData SecondBestTorrent
        {
            get { return Torrents == null ? null : Torrents.FirstOrDefault(torrent => torrent.Rank == 2); }
        }

        /// <summary>
        /// The best ranked of the finished torrents, read at call time so that it already counts a
        /// torrent whose finish is still being handled.
        /// </summary>
        [XmlIgnore]
        public TorrentData BestFinishedTorrent
        {
            get { return Torrents == null ? null : Torrents.Where(torrent => torrent.IsFinished == true).OrderBy(torrent => torrent.Rank).FirstOrDefault(); }
        }

        // ForegroundColor
        [XmlIgnore]
        public Color ForegroundColor
        {
            // Finished runs are green, runs not yet due grey, late runs red, the rest black.
            get
            {
                if (IsFinished)
                    return Colors.Green;
                if (IsWaiting)
                    return Colors.Gray;
                if (IsLate || IsVeryLate)
                    return Colors.Red;
                return Colors.Black;
            }
        }

        #endregion Properties

        /// <summary>
        /// The date the run is due from. A date the user set for the rover's next success applies
        /// to its newest run. An episode of a recurring rover is otherwise due a week after the
        /// upload of the previous episode's best finished torrent, when that date is known. Any other
        /// run counts from the date it was added.
        /// </summary>
        public DateTime GetDateToUseForAgeCalcs()
        {
            if (Parent != null)
            {
                if (Parent.LastRoverSearch == this && Parent.DateNextExpectedSuccess != DateTime.MinValue)
                    return Parent.DateNextExpectedSuccess;
                if (Parent.HowOften != HowOftens.Once && Parent.RoverSearches != null)
                {
                    int index = Parent.RoverSearches.IndexOf(this);
                    if (index > 0 && Parent.RoverSearches[index - 1].BestFinishedTorrent != null && Parent.RoverSearches[index - 1].BestFinishedTorrent.DateUploaded != new DateTime())
                        return DateTime.Now.Subtract(Parent.RoverSearches[index - 1].BestFinishedTorrent.Age).AddDays(7);
                }
            }
            return DateAdded;
        }

        private double GetAgeInHours()
        {
            return (DateTime.Now - GetDateToUseForAgeCalcs()).TotalHours;
        }

        /// <summary>
        /// Points run from 0 to 100, on the scale of the rover's action limits: 40 for the words of
        /// the search found in the title (BackgroundOpacity's weights, at most 1), 20 for seeders
        /// (full at 100), 15 for the seeders to leechers ratio (full at 1), 15 for age (full up to
        /// a week old, half up to 30 days, none for older or unknown dates) and 10 when the
        /// torrent's category fits the rover's (the rover has none, the torrent's is unknown, or
        /// both are the same).
        /// </summary>
        private int GetPoints(TorrentData torrent)
        {
            double match = 0;
            if (Search != null && torrent.Title != null)
            {
                string[] watches = Search.Split(' ');
                double weight = 2.0 / Math.Pow(2, watches.Length > 3 ? 3 : watches.Length);
                foreach (string watch in watches)
                {
                    if (String.IsNullOrWhiteSpace(TitleTextExtensions.TrimText(watch)))
                        continue;
                    if (TitleTextExtensions.MatchesReleaseTitle(torrent.Title, watch))
                        match += weight;
                }
                match = Math.Min(match, 1);
            }

            // int.MinValue marks an unknown count, which scores like no seeders.
            double seeders = torrent.Seeders > 0 ? Math.Min(torrent.Seeders, 100) / 100.0 : 0;

            double ratio = 0;
            if (torrent.Seeders > 0 && torrent.SeedsToLeechersRatio != double.MinValue)
                ratio = Math.Max(0, Math.Min(torrent.SeedsToLeechersRatio, 1));

            double age = 0;
            if (torrent.DateUploaded != new DateTime())
            {
                if (torrent.Age <= TimeSpan.FromDays(7))
                    age = 1;
                else if (torrent.Age <= TimeSpan.FromDays(30))
                    age = .5;
            }

            double category = 0;
            if (Parent == null || String.IsNullOrWhiteSpace(Parent.Category) || String.IsNullOrWhiteSpace(torrent.Category) || torrent.Category == "unknown"
                || String.Equals(torrent.Category, Parent.Category, StringComparison.OrdinalIgnoreCase))
                category = 1;

            return Convert.ToInt32(Math.Round(40 * match + 20 * seeders + 15 * ratio + 15 * age + 10 * category));
        }

        /// <summary>
        /// Gives every torrent its points, then ranks them from 1 (most points, ties going to more
        /// seeders) and marks the first as the best. The rover is told only what changed.
        /// </summary>
        public void UpdateTorrents()
        {
            if (Torrents == null)
                return;

            TorrentData bestTorrent = BestTorrent;
            TorrentData secondBestTorrent = SecondBestTorrent;
            TorrentData bestFinishedTorrent = BestFinishedTorrent;
            bool pointsChanged = false;

            foreach (TorrentData torrent in Torrents)
            {
                int points = GetPoints(torrent);
                if (points != torrent.Points)
                {
                    torrent.Points = points;
                    pointsChanged = true;
                }
            }

            List<TorrentData> ranked = Torrents.OrderByDescending(torrent => torrent.Points).ThenByDescending(torrent => torrent.Seeders).ToList();
            for (int i = 0; i < ranked.Count; i++)
            {
                ranked[i].Rank = i + 1;
                ranked[i].IsBestTorrent = i == 0;
            }

            if (BestTorrent != bestTorrent)
                OnPropertyChanged("BestTorrent");
            if (SecondBestTorrent != secondBestTorrent)
                OnPropertyChanged("SecondBestTorrent");
            if (BestFinishedTorrent != bestFinishedTorrent)
            {
                OnPropertyChanged("BestFinishedTorrent");
                OnPropertyChanged("IsFinished");
                OnPropertyChanged("ForegroundColor");
            }
            if (pointsChanged)
                OnPropertyChanged("Points");
            // The rover's Mark compares its newest run's best torrent with its limit.
            if ((pointsChanged || BestTorrent != bestTorrent) && Parent != null)
                Parent.UpdateMark();
        }

        /// <summary>
        /// Starts handling edits of Torrents, points every torrent back at this run and ranks
        /// them. Runs after loading and after a bulk edit made with the edits ignored.
        /// </summary>
        public void WireUpTorrents()
        {
            ignoreTorrents_CollectionChanged = false;
            if (Torrents == null)
                return;
            foreach (TorrentData torrent in Torrents)
            {
                torrent.Parent = this;
            }
            UpdateTorrents();
            OnPropertyChanged("TorrentCollection");
        }

        private void Torrents_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (ignoreTorrents_CollectionChanged)
                return;
            if (e.NewItems != null)
            {
                foreach (TorrentData torrent in e.NewItems)
                {
                    torrent.Parent = this;
                }
            }
            UpdateTorrents();
            OnPropertyChanged("TorrentCollection");
        }

        /// <summary>
        /// Handles a change reported by one torrent. Only the finished state matters here; points,
        /// ranks and the best flag are set by UpdateTorrents, which reports them itself.
        /// </summary>
        public void UpdateFromChild(string propertyName)
        {
            switch (propertyName)
            {
                case "IsFinished":
                    OnPropertyChanged("IsFinished");
                    OnPropertyChanged("BestFinishedTorrent");
                    OnPropertyChanged("ForegroundColor");
                    break;
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every name goes to the rover's UpdateFromChild. The names the rover derives its own
        /// dates, limits and mark from also go through its PublicOnPropertyChanged.
        /// </summary>
        private void OnPropertyChanged(string info)
        {
            if (!String.IsNullOrWhiteSpace(info) && Parent != null)
            {
                Parent.UpdateFromChild(info);
                if (info == "TorrentCollection" || info == "BestFinishedTorrent" || info == "DateLastCompleted" || info == "Points")
                    Parent.PublicOnPropertyChanged(info);
            }
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion

        internal static string GetProcessModuleFileName(ProcessModule module, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 1:
                        return module.FileName;
                }
            }
        }
    }
}
