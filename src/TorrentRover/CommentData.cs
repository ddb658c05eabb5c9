using System;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace TorrentRover
{
    /// <summary>
    /// One comment on a torrent, as read from its comments page.
    /// </summary>
    public class CommentData
    {
        public string UserName { get; set; }
        public string Avatar { get; set; }
        public string Location { get; set; }
        public string Status { get; set; }
        public string Reputation { get; set; }
        public string Comment { get; set; }
        public DateTime PostDate { get; set; }

        private int? _Score;
        /// <summary>
        /// A missing score is read as int.MinValue and kept as null, which the comment view leaves
        /// uncoloured.
        /// </summary>
        public int? Score
        {
            get { return _Score; }
            set { _Score = value == int.MinValue ? null : value; }
        }

        internal static object GetSelectedItem(Selector selector, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 57:
                        return selector.SelectedItem;
                }
            }
        }

        internal static MessageBoxResult ShowMessage(string text, string caption, MessageBoxButton button, MessageBoxImage icon, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 11:
                        return MessageBox.Show(text, caption, button, icon);
                }
            }
        }
    }
}
