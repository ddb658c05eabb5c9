using System.Collections.Generic;

namespace Ui
{
    /// <summary>
    /// Lookup tables from column keys, titles and headers to case numbers, built on first use by
    /// MainWindow5 and kept for the life of the program.
    /// </summary>
    internal static class ShellHelpers
    {
        internal static Dictionary<string, int> ColumnKeyIndexes;
        internal static Dictionary<string, int> ColumnTitleIndexes;
        internal static Dictionary<string, int> SortHeaderIndexes;
        internal static Dictionary<string, int> SearchSiteIndexes;
    }
}
