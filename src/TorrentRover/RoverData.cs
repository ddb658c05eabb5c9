/*
 * Holds one saved search and its ordered list of RoverSearch runs, and derives from those runs the
 * combined torrent list, the run schedule, the score limit used for actions and whether the search
 * should be marked. Every stored property setter calls OnPropertyChanged, which first runs
 * UpdateDependentProperties to raise events for derived properties and then notifies subscribers,
 * so one change can cascade through several notifications. Runs report their own state changes
 * through UpdateFromChild, and changes to the run collection itself arrive through
 * RoverSearches_CollectionChanged. Derived values are recomputed on every read rather than cached.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace TorrentRover
{
    public partial class RoverData : INotifyPropertyChanged
    {
        public RoverData()
        {
            // Subscribes to the collection created by the field initializer, so adding or removing
            // runs triggers the "RoverSearches" cascade: parent links are reset, dependents are
            // notified and the rovers are saved.
            RoverSearches.CollectionChanged += RoverSearches_CollectionChanged;
        }
        public override string ToString()
        {
            return this.Search;
        }
        /// <summary>
        /// Returns the position of the first run for which == with input is true. It throws when
        /// the list is null or empty and when no entry matches, so it never returns -1.
        /// </summary>
        public int GetRoverSearchIndex(RoverSearch input)
        {
            if (RoverSearches == null)
                throw new Exception("No rover searches");
            if (RoverSearches.Count < 1)
                throw new Exception("No rover searches");

            for (int index = 0; index < RoverSearches.Count; index++)
            {
                if (RoverSearches[index] == input)
                    return index;
            }
            throw new Exception("Not found!");

        }
        [System.Xml.Serialization.XmlIgnore]
        public System.Collections.ObjectModel.ObservableCollection<TorrentData> Torrents
        {
            get
            {
                // Stays null until a torrent is found, so callers get null rather than an empty
                // collection when no run has torrents.
                System.Collections.ObjectModel.ObservableCollection<TorrentData> temp = null;

                if (RoverSearches != null)
                {
                    // Flattens the torrents of every run in list order into a new collection, so
                    // adding to or removing from the result changes no run.
                    foreach (RoverSearch roverSearch in RoverSearches)
                    {
                        if (roverSearch.Torrents != null)
                        {
                            foreach (TorrentData torrent in roverSearch.Torrents)
                            {
                                if (temp == null)
                                    temp = new System.Collections.ObjectModel.ObservableCollection<TorrentData>();
                                temp.Add(torrent);
                            }
                        }
                    }
                }

                return temp;
            }
        }
        /// <summary>
        /// Treats the final list entry as the latest run; null when there are no runs.
        /// </summary>
        public RoverSearch LastRoverSearch
        {
            get
            {
                if (RoverSearches != null)
                {
                    if (RoverSearches.Count > 0)
                    {
                        return RoverSearches[RoverSearches.Count - 1];
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Needs at least two runs, because it returns the entry just before the last one.
        /// </summary>
        public RoverSearch PreviousRoverSearch
        {
            get
            {
                if (RoverSearches != null)
                {
                    if (RoverSearches.Count > 1)
                    {
                        return RoverSearches[RoverSearches.Count - 2];
                    }
                }
                return null;
            }
        }
        public DateTime DateLastRan
        {
            get
            {
                // A default DateTime equals DateTime.MinValue, so any run's date replaces it and
                // the property returns MinValue when there are no runs.
                DateTime returnDate = new DateTime();      
                if (RoverSearches != null)
                {
                    foreach (RoverSearch roverSearch in RoverSearches)
                    {
                        if (roverSearch.DateLastRan > returnDate)
                        {
                            returnDate = roverSearch.DateLastRan;
                        }
                    }
                }
                return returnDate;
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public System.Collections.ObjectModel.ObservableCollection<RoverSearch> FinishedSearches
        {
            get
            {
                // Null when the list is null or empty, but an empty collection when runs exist and
                // none is finished; ActionLimit checks both cases.
                System.Collections.ObjectModel.ObservableCollection<RoverSearch> temp = null;

                if (RoverSearches != null)
                {
                    if (RoverSearches.Count > 0)
                    {
                        if (temp == null)
                        {
                            temp = new System.Collections.ObjectModel.ObservableCollection<RoverSearch>();
                        }
                        foreach (RoverSearch roverSearch in RoverSearches)
                        {
                            if (roverSearch.IsFinished)
                            {
                                temp.Add(roverSearch);
                            }
                        }
                    }
                }
                return temp;
            }
        }

        /// <summary>
        /// Estimates a score threshold just below the best finished torrents of past runs. It
        /// counts only runs with a BestFinishedTorrent and throws when none has one. For example,
        /// with best scores 100 and 80 and a highest second-best of 60: min(100-10, round(160/2)) =
        /// 80, then min with minBest 80 gives 80, then max with the average minus 20 (90-20 = 70)
        /// gives 80, then max with 60+10 gives 80. With no second-best at all, the midpoint term is
        /// maxBest itself and the 60+10 floor drops out.
        /// </summary>
        int DemandPredictor()
        {
            int torrentCount = 0;
            int total = 0;
            // int.MinValue marks "not seen yet", which is why each comparison below also tests for
            // it.
            int minBest = int.MinValue;
            int maxBest = int.MinValue;
            int maxSecondBest = int.MinValue;
            if (RoverSearches != null)
            {
                if (RoverSearches.Count > 0)
                {
                    foreach (RoverSearch roverSearch in RoverSearches)
                    {
                        if (roverSearch.BestFinishedTorrent == null)
                        {
                            continue;
                        }
                        // Only runs that have a BestFinishedTorrent count toward the average, the
                        // minimum and the maximum; their SecondBestTorrent is read only here.
                        torrentCount++;
                        total += roverSearch.BestFinishedTorrent.Points;
                        if ((minBest == int.MinValue) || (roverSearch.BestFinishedTorrent.Points < minBest))
                        {
                            minBest = roverSearch.BestFinishedTorrent.Points;
                        }
                        if ((maxBest == int.MinValue) || (roverSearch.BestFinishedTorrent.Points > maxBest))
                        {
                            maxBest = roverSearch.BestFinishedTorrent.Points;
                        }
                        if (roverSearch.SecondBestTorrent != null)
                        {
                            if ((maxSecondBest == int.MinValue) || (roverSearch.SecondBestTorrent.Points > maxSecondBest))
                            {
                                maxSecondBest = roverSearch.SecondBestTorrent.Points;
                            }
                        }
                    }
                }
            }
            //predict a value that is under the torrents that have been seeen
            if (torrentCount > 1)
            {
                // The average term uses integer division, which truncates. Math.Round rounds
                // halves to even by default, so best 100 with second-best 81 gives a midpoint of
                // 90.5, rounded to 90, and min(100-10, 90) = 90.
                return Math.Max(Math.Max(Math.Min(
                                Math.Min(maxBest - 10, (maxSecondBest == int.MinValue ? maxBest : Convert.ToInt32(Math.Round(Convert.ToDouble(maxBest + maxSecondBest) / 2))))
                                , minBest),
                    total / torrentCount - 20),
                    maxSecondBest + 10);
            }
            // With a single qualifying run the average term is dropped. Example: best 100 and
            // second-best 70 give min(90, 85) = 85, min with 100 stays 85, and max with 70+10 = 80
            // keeps 85.
            if (torrentCount > 0)
            {
                return Math.Max(Math.Min(Math.Min(maxBest - 10, (maxSecondBest == int.MinValue ? maxBest : Convert.ToInt32(Math.Round(Convert.ToDouble(maxBest + maxSecondBest) / 2)))), minBest),
                    maxSecondBest + 10);
            }
            throw new Exception("Not found!");
        }

        /// <summary>
        /// Score a torrent must exceed for the action to apply. Action None yields int.MaxValue, so
        /// nothing can exceed it. Otherwise a manual limit is raised to at least the
        /// MinManualActionLimit setting.
        /// </summary>
        public int ActionLimit
        {
            get
            {
                // A search that runs once always uses the manual limit, whatever
                // UseAutoActionLimit holds.
                if (this.HowOften == HowOftens.Once)
                {
                    if (this.Action == Actions.None)
                    {
                        return int.MaxValue;
                    }
                    if (this.ManualActionLimit > TorrentRover.Properties.Settings.Default.MinManualActionLimit)
                    {
                        return this.ManualActionLimit;
                    }
                    else
                    {
                        return TorrentRover.Properties.Settings.Default.MinManualActionLimit;
                    }
                }
                if (this.Action == Actions.None)
                {
                    return int.MaxValue;
                }
                if (this.UseAutoActionLimit)
                {
                    // With no finished runs the automatic limit is int.MinValue. Mark then sees a
                    // limit that is not above zero and returns false.
                    if ((this.FinishedSearches == null) || (this.FinishedSearches.Count < 1))
                    {
                        return int.MinValue;
                    }
                    // DemandPredictor is evaluated twice here, each time scanning every run; the
                    // larger of the prediction and the setting wins.
                    if (this.DemandPredictor() > TorrentRover.Properties.Settings.Default.MinManualActionLimit)
                    {
                        return this.DemandPredictor();
                    }
                    else
                    {
                        return TorrentRover.Properties.Settings.Default.MinManualActionLimit;
                    }
                }
                else
                {
                    if (this.ManualActionLimit > TorrentRover.Properties.Settings.Default.MinManualActionLimit)
                    {
                        return this.ManualActionLimit;
                    }
                    else
                    {
                        return TorrentRover.Properties.Settings.Default.MinManualActionLimit;
                    }
                }
 
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public System.Windows.Media.Color ForegroundColor
        {
            get
            {
                // Falls back to blue when no run exists; otherwise it takes the colour of the
                // latest run.
                if (LastRoverSearch == null)
                {
                    return System.Windows.Media.Colors.Blue;
                }
                return LastRoverSearch.ForegroundColor;
            }
        }
        DateTime dateNextExpectedSuccess;
        public DateTime DateNextExpectedSuccess
        {
            get
            {
                return dateNextExpectedSuccess;
            }
            // Raising the event only on a real change stops repeated writes from UpdateFromChild
            // from re-notifying bindings.
            set
            {
                //Dont run the onpropertychanged event unless the datenextexpected has change
                if (value != this.dateNextExpectedSuccess)
                {
                    this.dateNextExpectedSuccess = value;
                    OnPropertyChanged("DateNextExpectedSuccess");
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public DateTime DateAdded
        {
            get
            {
                // The first list entry supplies the date the search was added; DateTime.MinValue
                // when there are no runs.
                if (RoverSearches == null)
                    return DateTime.MinValue;
                else if (RoverSearches.Count < 1)
                    return DateTime.MinValue;
                else
                    return RoverSearches[0].DateAdded;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public DateTime DateNextRun
        {
            get
            {
                // DateTime.MaxValue means "no run scheduled": no runs, a finished latest run, or a
                // status other than Queued.
                if (RoverSearches == null)
                    return DateTime.MaxValue;
                else if (RoverSearches.Count < 1)
                    return DateTime.MaxValue;
                else
                {
                    if (LastRoverSearch.IsFinished)
                    {
                        return DateTime.MaxValue;
                    }
                    if (Status != Statuses.Queued)
                    {
                        return DateTime.MaxValue;
                    }
                    // The checks go in order and the first matching state wins, so a waiting run
                    // uses its age date even if it also reports another state. Each of the other
                    // states adds its own hour interval from settings to the latest run's
                    // DateLastRan. If none applies, it throws.
                    if (LastRoverSearch.IsWaiting)
                    {
                        return LastRoverSearch.GetDateToUseForAgeCalcs();
                    }
                    if (LastRoverSearch.IsNew)
                    {

                        return LastRoverSearch.DateLastRan.AddHours(TorrentRover.Properties.Settings.Default.NewSearchEveryXHours);
                    }
                    if (LastRoverSearch.IsCurrent)
                    {

                        return LastRoverSearch.DateLastRan.AddHours(TorrentRover.Properties.Settings.Default.CurrentSearchEveryXHours);
                    }
                    if (LastRoverSearch.IsLate)
                    {

                        return LastRoverSearch.DateLastRan.AddHours(TorrentRover.Properties.Settings.Default.LateSearchEveryXHours);
                    }
                    if (LastRoverSearch.IsVeryLate)
                    {
                        return LastRoverSearch.DateLastRan.AddHours(TorrentRover.Properties.Settings.Default.VeryLateSearchEveryXHours);
                    }
                    throw new Exception("Invalid DateNextRun");
                }
            }
        }
        /// <summary>
        /// Mark has no setter, so its change has to be announced explicitly whenever one of its
        /// inputs changes.
        /// </summary>
        public void UpdateMark()
        {
            this.OnPropertyChanged("Mark");
        }
        /// <summary>
        /// Points every run back to this object. It throws if RoverSearches is null, so each caller
        /// checks for null first.
        /// </summary>
        private void SetRoverSearchParents()
        {
            foreach (RoverSearch roverSearch in this.RoverSearches)
            {
                roverSearch.Parent = this;
            }
        }
        int rank;
        public int Rank
        {
            get { return rank; }
            set
            {
                if (rank != value)
                {
                    rank = value;
                    this.OnPropertyChanged("Rank");
                }
            }
        }
        Actions action;
        public Actions Action
        {
            get { return action; }
            set
            {
                if (action != value)
                {
                    action = value;
                    OnPropertyChanged("Action");
                }
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public bool Mark
        {
            get
            {
                if (this.Action != Actions.Mark)
                {
                    return false;
                }
                // Marks only when the latest run has a BestTorrent and the limit is positive. For
                // example, with a limit of 80 a best torrent of 80 points is not marked, while one
                // of 81 is.
                if ((this.LastRoverSearch != null) && (this.LastRoverSearch.BestTorrent != null) && (this.ActionLimit > 0))
                {
                    if (this.LastRoverSearch.BestTorrent.Points <= this.ActionLimit)
                    {
                        return false;
                    }
                    return true;
                }
                return false;
            }
        }
        bool useAutoActionLimit;
        public bool UseAutoActionLimit
        {
            // Reads as false while Action is None even if the stored value is true. Setting true,
            // then Action None, then a different Action again makes true visible again.
            get
            {
                if (this.Action == Actions.None)
                {
                    return false;
                }
                return useAutoActionLimit;
            }
            set
            {
                // Writing while Action is None always stores false.
                if (useAutoActionLimit != ((this.Action != Actions.None) ? value : false))
                {
                    useAutoActionLimit = (this.Action != Actions.None) ? value : false;
                    OnPropertyChanged("UseAutoActionLimit");
                }
            }
        }
        int manualActionLimit;
        public int ManualActionLimit
        {
            get
            {
                return manualActionLimit;
            }
            set
            {
                if (manualActionLimit != value)
                {
                    manualActionLimit = value;
                    OnPropertyChanged("ManualActionLimit");
                }
            }
        }
        string search;
        public string Search
        {
            get { return search; }
            set
            {
                if (search != value)
                {
                    search = value;
                    OnPropertyChanged("Search");
                }
            }
        }
        string category;
        public string Category
        {
            get { return category; }
            set
            {
                if (category != value)
                {
                    category = value;
                    OnPropertyChanged("Category");
                }
            }
        }
        HowOftens howOften;
        public HowOftens HowOften
        {
            get { return howOften; }
            set
            {
                if (howOften != value)
                {
                    howOften = value;
                    OnPropertyChanged("HowOften");
                }
            }
        }
        Statuses status;
        public Statuses Status
        {
            get { return status; }
            set
            {
                if (status != value)
                {
                    status = value;
                    OnPropertyChanged("Status");
                }
            }
        }
        /// <summary>
        /// Created by the field initializer so a new object starts with an empty, already
        /// subscribed list rather than null.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<RoverSearch> roverSearches = new System.Collections.ObjectModel.ObservableCollection<RoverSearch>();

        /// <summary>
        /// IsNullable lets XML serialization write a null list as a nil element instead of omitting
        /// it.
        /// </summary>
        [System.Xml.Serialization.XmlElement(IsNullable = true)]
        public System.Collections.ObjectModel.ObservableCollection<RoverSearch> RoverSearches
        {
            get { return roverSearches; }
            set
            {
                // Compares references, so assigning the same collection raises nothing. A new
                // collection still runs the "RoverSearches" cascade through OnPropertyChanged.
                if (value != roverSearches)
                {
                    roverSearches = value;
                    OnPropertyChanged("RoverSearches");
                }
            }
        }

        /// <summary>
        /// Calls UpdateDependentProperties directly, so a collection change runs the cascade
        /// without raising PropertyChanged for "RoverSearches" itself.
        /// </summary>
        private void RoverSearches_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            UpdateDependentProperties("RoverSearches");
        }

        public void WireUpRoverSearches()
        {
            UpdateDependentProperties("WireUpRoverSearches");
        }

        /// <summary>
        /// Lets other classes trigger both the dependency cascade and the event for any property
        /// name.
        /// </summary>
        public void PublicOnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Maps a changed property name to the derived properties that must be re-announced. Each
        /// OnPropertyChanged called here passes back through this method, so cascades chain; for
        /// example "BestFinishedTorrent" leads to "DemandPredictor", whose own pass calls
        /// UpdateMark. Names with no case here are ignored.
        /// </summary>
        void UpdateDependentProperties(string propertyName)
        {
            switch (propertyName)
            {
                case "RoverSearches":
                    if (RoverSearches != null)
                    {
                        SetRoverSearchParents();
                    }
                    OnPropertyChanged("Torrents");
                    OnPropertyChanged("PreviousRoverSearch");
                    OnPropertyChanged("LastRoverSearch");
                    // Refreshes the counters and saves the rovers through the main window after
                    // every change to the run list, not only after edits made by the user.
                    Ui.AppUtilities.RefreshCounters();
                    if (System.Windows.Application.Current.MainWindow is Ui.MainWindow5)
                    {
                        ((Ui.MainWindow5)System.Windows.Application.Current.MainWindow).SaveRovers(false);
                    }
                    break;
                case "Search":
                    if (RoverSearches != null)
                    {
                        SetRoverSearchParents();
                    }
                    break;
                case "TorrentCollection":
                // Parent links are reset again here, which also covers runs added since the last
                // reset.
                case "Count":
                    if (RoverSearches != null)
                    {
                        SetRoverSearchParents();
                        OnPropertyChanged("DateNextRun");
                        OnPropertyChanged("DateLastRan");
                    }
                    break;
                case "DateLastCompleted":
                case "IsFinished":
                    OnPropertyChanged("DateLastRan");
                    OnPropertyChanged("DateAdded");
                    break;
                case "AutoActionLimit":
                    OnPropertyChanged("UseAutoActionLimit");
                    break;
                case "BestFinishedTorrent":
                    OnPropertyChanged("DemandPredictor");
                    break;
                case "FinishedSearches":
                case "Points":
                    OnPropertyChanged("ActionLimit");
                    break;
                case "DaysSinceLastCompleted":
                    OnPropertyChanged("DateLastRan");
                    break;
                case "DateNextRun":
                    Ui.AppUtilities.RefreshCounters();
                    break;
            }
            // These inputs feed Mark through Action, the limit or the latest run, so Mark is
            // re-announced after any of them changes.
            if (propertyName == "Action" || propertyName == "BestFinishedTorrent" || propertyName == "DemandPredictor" || propertyName == "FinishedSearches" || propertyName == "LastRoverSearch")
            {
                UpdateMark();
            }
            if (propertyName == "AutoActionLimit")
            {
                OnPropertyChanged("UseAutoActionLimit");
                OnPropertyChanged("ActionLimit");
            }
            if (propertyName == "BestFinishedTorrent")
            {
                OnPropertyChanged("ActionLimit");
            }
        }
        /// <summary>
        /// Receives state names reported by runs. Names other than the listed states and
        /// "TorrentCollection" are dropped without any notification.
        /// </summary>
        public void UpdateFromChild(string propertyName)
        {
            switch (propertyName)
            {
                case "IsFinished":
                case "IsWaiting":
                case "IsNew":
                case "IsCurrent":
                case "IsLate":
                case "IsVeryLate":
                    if ((RoverSearches != null) && (RoverSearches.Count > 0))
                    {
                        // Clears the expected-success date when the latest run has finished, or
                        // when a new run was added under a minute ago right after a finished run.
                        if (LastRoverSearch.IsFinished)
                        {
                            this.DateNextExpectedSuccess = new DateTime();
                        }
                        else if ((DateTime.Now - LastRoverSearch.DateAdded < new TimeSpan(0, 1, 0)) && (this.PreviousRoverSearch != null) && (this.PreviousRoverSearch.IsFinished))
                        {
                            this.DateNextExpectedSuccess = new DateTime();
                        }
                    }
                    // Raising "DateNextRun" also refreshes the counters through the cascade; the
                    // direct refresh below runs in addition to it.
                    OnPropertyChanged("DateNextRun");
                    OnPropertyChanged("ForegroundColor");
                    Ui.AppUtilities.RefreshCounters();
                    break;
                case "TorrentCollection":
                    OnPropertyChanged("Torrents");
                    break;
                default:
                    return;
            }
            
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Dependent properties are handled before subscribers hear about this one, so their events
        /// reach listeners first. A null or empty name skips the cascade but is still raised, which
        /// by the INotifyPropertyChanged convention means all properties changed.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (!string.IsNullOrEmpty(propertyName))
            {
                UpdateDependentProperties(propertyName);
            }

            // Copying the delegate first keeps the null check and the call on the same handler
            // list, even if a subscriber detaches in between.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
