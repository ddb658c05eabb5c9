using System.Diagnostics;
using System.Windows;
using System.Windows.Media;

namespace TorrentRover
{
    /// <summary>
    /// One tracker row of a torrent's details page; the counts are kept as the page shows them.
    /// </summary>
    public class TrackerData
    {
        public string Tracker { get; set; }
        public string Seeders { get; set; }
        public string Leechers { get; set; }
        public string Downloads { get; set; }
        public string LastChecked { get; set; }
        public Color ForegroundColor { get; set; }

        internal static Process GetCurrentProcessInfo(int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 122:
                        // GetCurrentProcess returns a new Process component, and the caller owns
                        // its disposal.
                        return Process.GetCurrentProcess();
                }
            }
        }

        internal static object GetResource(FrameworkElement element, object key, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 106:
                        // FindResource searches this element, then its ancestors, then the
                        // application resources. It throws ResourceReferenceKeyNotFoundException
                        // when the key is not found.
                        return element.FindResource(key);
                }
            }
        }
    }
}
