/*
 * Turns a fetched search-results page into TorrentData records tagged with the isoHunt site, drops
 * those the user's peer and keyword settings exclude, reads a page count from the same HTML and
 * hands both to the callback. PageParser shares search, page, callback, attempt and
 * directUserAction with SubmitSearchRequest. A failed fetch, or a page left empty, can be
 * re-submitted while attempt is below 2, depending on the Anonymouse setting; otherwise IHBack is
 * set and the callback runs. ResultReporter.ReportResults takes the same arguments the callback
 * receives and merges them into a RoverSearch without repeating GUIDs.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

namespace Ui
{
    public static partial class AppUtilities
    {
        private sealed partial class PageParser
        {
            /// <summary>
            /// Parses a fetched results page and passes the found torrents to the callback.
            /// </summary>
            /// <param name="html">The fetched page, or null if the fetch failed.</param>
            public void ParseTorrentPage(string html)
            {
                if (!(Application.Current.MainWindow is MainWindow5)) { return; }

                // A null page stands for a failed fetch.
                if (html == null)
                {
                    // Try the next page before giving up
                    if (attempt < 2 && IntTextConverter.MatchText(TorrentRover.Properties.Settings.Default.Anonymouse, MainWindow4.DecodeString(1267225636), 496, 476))
                    {
                        // The pre-increment means the retried request carries the next attempt
                        // number, and because retries happen only while attempt is below 2, at
                        // most one extra request is made per search.
                        SubmitSearchRequest(search, page, callback, ++attempt, directUserAction);
                        // The retried request reports through its own parse, so this call must not
                        // invoke the callback as well.
                        return;
                    }

                    // IHBack is set before the callback on both the failure path and the final
                    // success path.
                    search.IHBack = true;
                    // The failure report passes no list, zero pages and success false.
                    callback(null, 0, false, TorrentRover.TorrentData.Sites.isoHunt);
                    return;
                }

                // The pattern is compiled on every call, and IgnorePatternWhitespace means
                // whitespace inside it is not matched literally; fields are then read by group
                // name.
                Regex regex = new Regex(MainApplication.SearchResultsRegex, RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);

                // Now get a list of each result.
                MatchCollection matches = regex.Matches(html);

                // Container for all data
                ObservableCollection<TorrentRover.TorrentData> results = new ObservableCollection<TorrentRover.TorrentData>();
                // Loop through
                for (int i = 0; i < matches.Count; i++)
                {
                    Match match = matches[i];
                    // The lambda captures this iteration's match, and a named group that took no
                    // part in the match gives an empty string.
                    Func<string, string> groupValue = name => match.Groups[regex.GroupNumberFromName(name)].Value;

                    TorrentRover.TorrentData torrent = new TorrentRover.TorrentData();
                    torrent.Site = TorrentRover.TorrentData.Sites.isoHunt;
                    // The normalized GUID is what ReportResults compares to skip duplicates.
                    torrent.GUID = TitleTextExtensions.NormalizeTitle(groupValue(MainWindow4.DecodeString(1267225635)));

                    // A date is derived only when the text passes this check; otherwise the record
                    // keeps the default DateTime value.
                    if (TorrentRover.Services.Email2CompletedEventArgs.CompareText(groupValue(MainWindow4.LookupString(2046535801)), MainWindow4.DecodeString(1267225634), 358, 309))
                    {
                        MainWindow5 mainWindow = Application.Current.MainWindow as MainWindow5;
                        DateTime now = DateTime.Now;
                        // The converter comes from the main window's resources, and its
                        // ConvertBack turns the text into an age that is combined with the time
                        // captured just above.
                        TimeSpanConverter ageConverter = mainWindow.Resources[MainWindow4.DecodeString(1267225633)] as TimeSpanConverter;
                        TimeSpan age = (TimeSpan)ageConverter.ConvertBack(groupValue(MainWindow4.LookupString(2046535801)), typeof(TimeSpan), null, null);
                        torrent.DateUploaded = MainWindow3.OffsetDate(now, age, 384, 501);
                    }
                    else
                    {
                        torrent.DateUploaded = default(DateTime);
                    }

                    // Category is either a cached string or the text of another group, chosen by
                    // the check on the first group.
                    torrent.Category = TorrentRover.Services.AuthenticateClient.PathExistsOrEmpty(groupValue(MainWindow4.DecodeString(1267225632)), 893, 836)
                        ? MainWindow4.LoadCachedString(881668492)
                        : groupValue(MainWindow4.LookupString(2046535800));
                    if (torrent.Category.Contains('<'))
                    {
                        // Anything from the first '<' onward is cut, so "Video<span>" becomes
                        // "Video".
                        torrent.Category = torrent.Category.Substring(0, torrent.Category.IndexOf('<'));
                    }
                    // A category matching this string is swapped for another cached value.
                    if (IntTextConverter.MatchText(torrent.Category, MainWindow4.DecodeString(1267225663), 681, 645))
                    {
                        torrent.Category = MainWindow4.LoadCachedString(881668493);
                    }

                    // The size text and every count below are normalized before they are parsed,
                    // and ParseInt converts the whole text that is left.
                    torrent.FileSizeLong = ParseByteSize(TitleTextExtensions.NormalizeTitle(groupValue(MainWindow4.DecodeString(1267225662))));
                    torrent.Leechers = TitleTextExtensions.ParseInt(TitleTextExtensions.NormalizeTitle(groupValue(MainWindow4.LoadCachedString(881668482))));
                    torrent.NumOfComments = TitleTextExtensions.ParseInt(TitleTextExtensions.NormalizeTitle(groupValue(MainWindow4.LookupString(2046535803))));
                    torrent.NumOfFiles = TitleTextExtensions.ParseInt(TitleTextExtensions.NormalizeTitle(groupValue(MainWindow4.DecodeString(1267225661))));
                    torrent.Rating = TitleTextExtensions.ParseInt(TitleTextExtensions.NormalizeTitle(groupValue(MainWindow4.LoadCachedString(881668483))));
                    torrent.Seeders = TitleTextExtensions.ParseInt(TitleTextExtensions.NormalizeTitle(groupValue(MainWindow4.LookupString(2046535802))));

                    // get name only
                    string titleText = groupValue(MainWindow4.LookupString(2046535805));
                    // When the marker appears, the title is taken from four characters past where
                    // the marker starts, and a subcategory is cut from the text before a separate
                    // string only if its own group is empty.
                    if (titleText.Contains(MainWindow4.LookupString(2046535804)))
                    {
                        if (string.IsNullOrEmpty(groupValue(MainWindow4.LoadCachedString(881668480))))
                        {
                            torrent.SubCategory = TitleTextExtensions.RemoveBracketedText(titleText.Substring(0, titleText.IndexOf(MainWindow4.DecodeString(1267225660))));
                        }
                        torrent.Title = TitleTextExtensions.RemoveBracketedText(titleText.Substring(titleText.IndexOf(MainWindow4.LookupString(2046535804)) + 4));
                    }
                    else
                    {
                        // Without the marker the whole text is used, with bracketed parts removed.
                        torrent.Title = TitleTextExtensions.RemoveBracketedText(titleText);
                    }

                    // Filters
                    if (TorrentRover.Properties.Settings.Default.HidePeerlessTorrents && torrent.Seeders == 0 && torrent.Leechers == 0) { continue; }
                    // The seedless filter also removes every torrent the peerless filter would.
                    if (TorrentRover.Properties.Settings.Default.HideSeedlessTorrents && torrent.Seeders == 0) { continue; }

                    bool keep = true;
                    // Keywords are checked against titles only when a list exists, FilterTitles is
                    // on and FilterFileNames is off.
                    if (!string.IsNullOrEmpty(TorrentRover.Properties.Settings.Default.FilterKeywords)
                        && TorrentRover.Properties.Settings.Default.FilterTitles
                        && !TorrentRover.Properties.Settings.Default.FilterFileNames)
                    {
                        // Splitting "cam,,ts" gives an empty middle entry, which is skipped;
                        // trimming is only used to test for blanks, and the untrimmed keyword is
                        // what gets matched.
                        foreach (string keyword in TorrentRover.Properties.Settings.Default.FilterKeywords.Split(','))
                        {
                            if (string.IsNullOrEmpty(TitleTextExtensions.TrimText(keyword))) { continue; }
                            if (TitleTextExtensions.MatchesReleaseTitle(torrent.Title, keyword))
                            {
                                // The first matching keyword drops the torrent and ends the loop.
                                keep = false;
                                break;
                            }
                        }
                    }

                    // Add the results
                    if (keep) { results.Add(torrent); }
                }

                // Only the first match of this pattern is read, through its named group, for the
                // page count.
                Regex pagesRegex = new Regex(MainWindow4.DecodeString(1267225659), RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
                MatchCollection pageMatches = pagesRegex.Matches(html);

                // Just in case there is wrong page
                int pages = 0;
                // With no match the page count stays 0.
                if (pageMatches.Count > 0)
                {
                    pages = TitleTextExtensions.ParseInt(pageMatches[0].Groups[pagesRegex.GroupNumberFromName(MainWindow4.LookupString(2046535807))].Value);
                }

                // Make sure we don't exceed our specified amount of pages
                if (results.Count < 1 && attempt < 2 && TorrentRover.Properties.Settings.Default.Anonymouse == MainWindow4.LoadCachedString(881668481))
                {
                    // A page whose results were all filtered out is treated like an empty page,
                    // and the same page is tried once more under the same attempt < 2 limit.
                    SubmitSearchRequest(search, page, callback, ++attempt, directUserAction);
                    // Returning here keeps the callback from also reporting this empty page.
                    return;
                }

                // Return the results
                search.IHBack = true;
                // An empty list is reported as null but still with success true and the parsed
                // page count.
                callback(results.Count < 1 ? null : results, pages, true, TorrentRover.TorrentData.Sites.isoHunt);
            }
        }

        private sealed class SearchConstants
        {
        }

        /// <summary>
        /// Holds the page number of one request and the search that receives its results.
        /// </summary>
        private sealed class ResultReporter
        {
            /// <summary>
            /// Copied into PagesFetched and compared with the page total the parser reports.
            /// </summary>
            public int pageCount;
            public TorrentRover.RoverSearch search;

            /// <summary>
            /// Merges the fetched results into the search and updates its status.
            /// </summary>
            /// <param name="torrents">The fetched results. Null if the fetch failed or nothing was found.</param>
            public void ReportResults(ObservableCollection<TorrentRover.TorrentData> torrents, int pages, bool success, TorrentRover.TorrentData.Sites site)
            {
                // PagesFetched is updated even when the fetch failed or returned nothing.
                search.PagesFetched = pageCount;
                // Results merge only when pageCount does not exceed pages; with pageCount 1 and
                // pages 0, which happens when no page count was found, the list is not added.
                if (torrents != null && torrents.Count > 0 && pageCount <= pages)
                {
                    foreach (TorrentRover.TorrentData torrent in torrents)
                    {
                        // Every existing torrent is scanned for each new one, and the loop does
                        // not stop at the first equal GUID.
                        bool exists = false;
                        foreach (TorrentRover.TorrentData existing in search.Torrents)
                        {
                            if (IntTextConverter.MatchText(existing.GUID, torrent.GUID, 411, 439))
                            {
                                // Already existing in the list
                                exists = true;
                            }
                        }
                        // Add to source
                        if (exists == false) { search.Torrents.Add(torrent); }
                    }
                }
                // A zero count leaves the earlier PagesTotal in place.
                if (pages > 0) { search.PagesTotal = pages; }
                // The status is rewritten only when it equals this cached string; it is built from
                // the torrent count, pages fetched and PagesTotal, with a suffix chosen by whether
                // PagesTotal is exactly 1.
                if (IntTextConverter.MatchText(search.Status, MainWindow4.LoadCachedString(881668455), 277, 313))
                    search.Status = search.Torrents.Count + MainWindow4.LoadCachedString(881668452) + search.PagesFetched + MainWindow4.LookupString(2046535925) + search.PagesTotal + (search.PagesTotal == 1 ? MainWindow4.DecodeString(1267225769) : MainWindow4.LoadCachedString(881668453)) + MainWindow4.DecodeString(1267225768);
            }
        }

        private sealed partial class TorrentContext
        {
            public TorrentRover.TorrentData Torrent;
            public SearchWindow View;
            public int Attempt;
        }
    }
}
