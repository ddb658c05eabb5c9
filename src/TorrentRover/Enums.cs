/*
 * Integer codes for what a rover does, how often it repeats, whether it is queued, and which kind
 * of operation is logged.
 */
namespace TorrentRover {
    public enum Actions {
        Download = 0,
        Mark = 1,
        None = 2,
    }

    public enum HowOftens {
        Once = 0,
        Weekly = 1,
    }

    public enum Statuses {
        Stopped = 0,
        Queued = 1,
    }

    /// <summary>
    /// The explicit values keep each code fixed even if members are reordered.
    /// </summary>
    public enum logType {
        add = 0,
        edit = 1,
        update = 2,
        getMore = 3,
        delete = 4,
        getFiles = 5,
        getComments = 6,
        download = 7,
    }
}
