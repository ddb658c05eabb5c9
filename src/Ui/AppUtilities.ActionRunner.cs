/*
 * Merges a fresh batch of search results for one site into the current search. It copies finished
 * state and category from the parent's matching torrents, then swaps that site's old entries for
 * the new ones. For isoHunt it also tracks page counts, and when no results arrived it only sets a
 * status text and returns. After the merge it rewires the list and may start downloading the best
 * torrent if the parent's action is Download and its points reach the limit. Last, it queues a
 * sort refresh of the main window on the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using System.ServiceModel;
using TorrentRover.Services;
using TorrentRover;
using System.Windows.Threading;
using TorrentRover.Properties;
using System.Security.Cryptography;
using System.CodeDom.Compiler;
using Microsoft.Win32;
using System.Management;

namespace Ui
{
    public static partial class AppUtilities
    {
        private sealed partial class ActionRunner
        {
            /// <summary>
            /// Runs MainWindow4.Initialize once, before the first use of any ActionRunner member.
            /// </summary>
            static ActionRunner()
            {
                MainWindow4.Initialize();
            }

            public void SyncTorrents(ObservableCollection<TorrentData> torrents, int pages, bool keepLastRunDate, TorrentData.Sites site)
            {
                // Unless the caller asks to keep it, the search's last-ran date becomes this
                // runner's RunDate on every sync, including the early-return path below.
                if (!keepLastRunDate)
                {
                    Search.DateLastRan = RunDate;
                }

                if (site == TorrentData.Sites.isoHunt)
                {
                    // PagesTotal only grows: with a stored total of 5, pages 3 keeps 5 and pages 7
                    // raises it to 7.
                    Search.PagesTotal = pages > Search.PagesTotal ? pages : Search.PagesTotal;

                    // Null results for isoHunt end the sync here, before the merge, removal and
                    // download steps, so that site's current results stay in place.
                    if (torrents == null)
                    {
                        if (pages > 0)
                        {
                            Search.PagesFetched = 1;
                            Search.Status = PaymentOption.ReplaceOrConcat(MainWindow4.LookupString(2046535918), pages.ToString(), MainWindow4.LookupString(2046535889), 978, 1005);
                        }
                        else
                        {
                            Search.PagesFetched = 0;
                            Search.Status = MainWindow4.LoadCachedString(881668354);
                        }
                        return;
                    }

                    // Non-null isoHunt results always count as one fetched page, whatever pages
                    // says.
                    Search.PagesFetched = 1;
                }

                if (Search.Parent != null)
                {
                    if (Search.Parent.Torrents != null)
                    {
                        if (torrents != null)
                        {
                            // Every new torrent is compared with every parent torrent by GUID. If
                            // several parent entries match on the same site, the last one wins.
                            for (int i = 0; i < torrents.Count; i++)
                            {
                                for (int j = 0; j < Search.Parent.Torrents.Count; j++)
                                {
                                    if (IntTextConverter.MatchText(torrents[i].GUID, Search.Parent.Torrents[j].GUID, 62, 18))
                                    {
                                        //Preserve finished state and earned category
                                        if (torrents[i].Site == Search.Parent.Torrents[j].Site)
                                        {
                                            torrents[i].IsFinished = Search.Parent.Torrents[j].IsFinished;
                                            // The parent's category replaces the new one only when
                                            // both text checks against the same cached string
                                            // succeed; otherwise the new torrent keeps its own
                                            // category.
                                            torrents[i].Category = IntTextConverter.MatchText(torrents[i].Category, MainWindow4.LoadCachedString(881668492), 158, 178) && Email2CompletedEventArgs.CompareText(Search.Parent.Torrents[j].Category, MainWindow4.LoadCachedString(881668492), 810, 894) ? Search.Parent.Torrents[j].Category : torrents[i].Category;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                //Remove previous result for current site
                Search.ignoreTorrents_CollectionChanged = true;
                // The ignore flag set just above stays on while entries are removed and added, and
                // is cleared only after the whole batch is in place.
                if (Search.Torrents.Count > 0)
                {
                    // Walking backwards keeps removals from shifting the indexes still to be
                    // visited.
                    for (int i = Search.Torrents.Count - 1; i >= 0; i--)
                    {
                        if (Search.Torrents[i].Site == site)
                        {
                            Search.Torrents.Remove(Search.Torrents[i]);
                        }
                    }
                }

                //Add new results
                if (torrents != null)
                {
                    foreach (TorrentData torrent in torrents)
                    {
                        Search.Torrents.Add(torrent);
                    }
                }

                Search.ignoreTorrents_CollectionChanged = false;
                // Clearing the flag first and then calling WireUpTorrents handles the whole batch
                // at once instead of per item.
                Search.WireUpTorrents();

                if (Search.IHBack)
                {
                    if (Search.BestTorrent != null)
                    {
                        if (Search.Parent.Action == Actions.Download)
                        {
                            if (Search.Parent.ActionLimit > 0)
                            {
                                if (Search.BestTorrent.Points >= Search.Parent.ActionLimit)
                                {
                                    // A null finished state counts as unfinished, so such a best
                                    // torrent can still be downloaded.
                                    bool? bestIsFinished = Search.BestTorrent.IsFinished;

                                    if (!(bestIsFinished ?? false))
                                    {
                                        bool isBetter = true;
                                        // When the search already has a finished torrent, a
                                        // download happens only if that finished one scores below
                                        // the limit. Example: limit 50 and best 60; a best
                                        // finished torrent of 55 blocks it, one of 40 lets it
                                        // start.
                                        if (Search.IsFinished)
                                        {
                                            isBetter = Search.BestFinishedTorrent.Points < Search.Parent.ActionLimit;
                                        }

                                        if (isBetter)
                                        {
                                            //Download the best result
                                            AppUtilities.StartDownload(Search.BestTorrent);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The refresh is queued with BeginInvoke, so it runs later on the UI thread and
                // not before SyncTorrents returns.
                if (SubscriptionEditWindow.GetApplication(440, 451).MainWindow is MainWindow5)
                {
                    //Refresh the main window
                    Application.Current.Dispatcher.BeginInvoke(new Action(RefreshMainWindow), null);
                }
            }

            private static void RefreshMainWindow()
            {
                // The main window type is checked again when the queued call runs, not taken from
                // the check made when it was queued.
                if (DoubleToStringConverter.GetMainWindow(SubscriptionEditWindow.GetApplication(666, 737), 391, 467) is MainWindow5)
                {
                    ((Application.Current.MainWindow) as MainWindow5).ApplyTorrentSortSettings();
                }
            }
        }
    }
}
