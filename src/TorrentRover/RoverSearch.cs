namespace TorrentRover { public partial class RoverSearch { } }
