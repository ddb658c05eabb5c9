using System;
using System.ComponentModel;
using System.Net;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shell;
using Ui;

namespace TorrentRover
{
    /// <summary>
    /// One file of a torrent, as listed on its details page.
    /// </summary>
    public class FileData : INotifyPropertyChanged
    {
        public TorrentData Parent { get; set; }
        public string FileName { get; set; }
        public string FileSize { get; set; }

        /// <summary>
        /// Highlights the file name against the words of the torrent's search, as
        /// TorrentData.BackgroundOpacity does for titles, under the HighlightFiles settings.
        /// </summary>
        public double BackgroundOpacity
        {
            get
            {
                // Both links are needed, since the words to match come from the run's Search.
                if (Parent == null || Parent.Parent == null)
                    return 0;
                if (!Properties.Settings.Default.HighlightFiles)
                    return 0;

                double opacity = 0;
                // The weight is 2 over 2 to the word count, with the count capped at 3. One word
                // gives 1, two give .5 and three or more give .25 each. Empty pieces from repeated
                // spaces count toward the cap but are skipped below.
                int watchs = Parent.Parent.Search.Split(' ').Length > 3 ? 3 : Parent.Parent.Search.Split(' ').Length;
                double weight = 2.0 / Math.Pow(2, watchs);
                foreach (string watch in Parent.Parent.Search.Split(' '))
                {
                    if (String.IsNullOrWhiteSpace(TitleTextExtensions.TrimText(watch)))
                        continue;
                    if (TitleTextExtensions.MatchesReleaseTitle(FileName, watch))
                    {
                        // In unweighted mode the first matching word gives a flat .5.
                        if (!Properties.Settings.Default.HighlightFilesWeighted)
                            return .5;
                        // The sum is not capped here, so five matching words at .25 give 1.25.
                        opacity += weight;
                    }
                }
                return opacity;
            }
        }

        /// <summary>
        /// The getter reads Search and the settings fresh, so callers raise this when either
        /// changes; nothing else in this class does.
        /// </summary>
        public void OnBackgroundOpacityChanged()
        {
            OnPropertyChanged("BackgroundOpacity");
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion

        /// <summary>
        /// Subscribes only when b XOR a is 112. Each call adds the handler again, so repeated calls
        /// run it more than once.
        /// </summary>
        internal static void AddDownloadCompleted(WebClient client, AsyncCompletedEventHandler handler, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 112:
                        client.DownloadFileCompleted += handler;
                        return;
                }
            }
        }

        /// <summary>
        /// Only when b XOR a is 16. ActualWidth stays zero until the column has been laid out.
        /// </summary>
        internal static double GetColumnWidth(DataGridColumn column, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 16:
                        return column.ActualWidth;
                }
            }
        }

        /// <summary>
        /// Returns the key only when b XOR a is 57; other pairs never return.
        /// </summary>
        internal static Key GetKeyFromArgs(KeyEventArgs e, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 57:
                        return e.Key;
                }
            }
        }

        /// <summary>
        /// An XOR of 85 sets the task's Description and 86 its Arguments.
        /// </summary>
        internal static void SetJumpTaskText(JumpTask task, string text, int a, int b)
        {
            // Any XOR result other than 85 or 86 loops without setting either field.
            while (true)
            {
                switch (b ^ a)
                {
                    case 85:
                        task.Description = text;
                        return;
                    case 86:
                        task.Arguments = text;
                        return;
                }
            }
        }
    }
}
