/*
 * Turns fetched page text into rows and titles for two windows: the torrent detail view (status
 * text, file grid, tracker grid) and the comments list. Each parser keeps its torrent, its target
 * view and an attempt counter, and its parse method is fed the page, with null standing for a
 * failed fetch. A failed fetch is either re-posted with the counter raised or reported by
 * appending a fixed suffix to the window title. Every field is read by named group from regex
 * patterns held on MainApplication. The comment parser keeps requesting further pages through
 * PageIndex until the torrent's comment count is covered.
 */
using System;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media;
using TorrentRover;
using TorrentRover.Properties;
using TorrentRover.Services;

namespace Ui
{
	public static partial class AppUtilities
	{
		private sealed partial class TorrentContext
		{
			/// <summary>
			/// Works in a fixed order: fetch failure, page marker, title, files, trackers, then the
			/// single-tracker special case. Each early return skips every later section, so a
			/// file-list failure leaves the tracker grid untouched.
			/// </summary>
			public void ParseTorrent(string page)
			{
				if (page == null)
				{
					// A null page means the fetch failed; only when the Anonymouse setting matches
					// is it retried, at most twice (Attempt 0 and 1), by posting the same summary
					// request again with the raised attempt.
					if (Attempt < 2 && IntTextConverter.MatchText(Settings.Default.Anonymouse, MainWindow4.DecodeString(1267225636), 411, 439))
					{
						Attempt++;
						AppUtilities.PostTorrentSummaryWithAttempt(Torrent, View, Attempt);
						return;
					}
					View.Title = View.TorrentName + MainWindow4.LookupString(2046535924);
					return;
				}

				// A page containing this marker stops parsing before any grid is filled; only the
				// title changes.
				if (IntTextConverter.MatchText(page, MainWindow4.DecodeString(1267225767), 73, 103))
				{
					View.Title = View.TorrentName + MainWindow4.LoadCachedString(881668474);
					return;
				}

				// The regex is rebuilt on every call from the current pattern text. A group name
				// missing from the pattern, or a failed match, gives an empty Value rather than an
				// exception, so the title then takes the blank branch.
				Regex titleRegex = new Regex(MainApplication.TorrentTitleRegex, RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
				Match titleMatch = titleRegex.Match(page);
				string title = titleMatch.Groups[titleRegex.GroupNumberFromName(MainWindow4.LookupString(2046535927))].Value;
				// An empty or blank title leaves the status tab hidden and clears the status text.
				if (AuthenticateClient.PathExistsOrEmpty(TitleTextExtensions.TrimText(title), 758, 719))
				{
					View.StatusText.Text = string.Empty;
				}
				else
				{
					View.StatusTab.Visibility = Visibility.Visible;
					// The three replacements run on the raw title before trimming, so text they
					// turn into edge whitespace is still trimmed away; normalising and tag
					// stripping come last.
					View.StatusText.Text = TitleTextExtensions.StripQualityTags(
						TitleTextExtensions.NormalizeTitle(
							TitleTextExtensions.TrimText(
								TitleTextExtensions.ReplaceText(
									TitleTextExtensions.ReplaceText(
										TitleTextExtensions.ReplaceText(title, MainWindow4.DecodeString(1267225766), MainWindow4.LoadCachedString(881668461)),
										MainWindow4.DecodeString(1267225765), MainWindow4.LoadCachedString(881668461)),
									MainWindow4.DecodeString(1267225660), MainWindow4.LoadCachedString(881668505)))));
				}

				Regex fileRegex = new Regex(MainApplication.FilesRegex, RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
				MatchCollection fileMatches = fileRegex.Matches(page);
				// With no file matches, a torrent that reports files marks the title and stops.
				// One that reports zero files falls through to tracker parsing with an empty file
				// grid.
				if (fileMatches.Count > 0)
				{
					for (int fileIndex = 0; fileIndex < fileMatches.Count; fileIndex++)
					{
						// The grid's ItemsSource must already be an
						// ObservableCollection<FileData>; any other source makes the cast yield
						// null.
						ObservableCollection<FileData> files = View.FilesGrid.ItemsSource as ObservableCollection<FileData>;
						Match fileMatch = fileMatches[fileIndex];
						string fileSize = fileMatch.Groups[fileRegex.GroupNumberFromName(MainWindow4.DecodeString(1267225662))].Value;
						FileData file = new FileData();
						file.Parent = Torrent;
						file.FileName = TitleTextExtensions.NormalizeTitle(fileMatch.Groups[fileRegex.GroupNumberFromName(MainWindow4.LookupString(2046535926))].Value);
						// The raw size is kept only when the CompareText check passes; otherwise a
						// fixed text is shown in its place.
						file.FileSize = Email2CompletedEventArgs.CompareText(fileSize, MainWindow4.LoadCachedString(881668475), 408, 459) ? fileSize : MainWindow4.LoadCachedString(881668472);
						files.Add(file);
					}
				}
				else if (Torrent.NumOfFiles > 0)
				{
					View.Title = View.TorrentName + MainWindow4.LookupString(2046535929);
					return;
				}

				Regex trackerRegex = new Regex(MainApplication.TrackersRegex, RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
				MatchCollection trackerMatches = trackerRegex.Matches(page);
				// No tracker matches leaves the trackers tab in whatever visibility state it
				// already had.
				if (trackerMatches.Count <= 0)
				{
					return;
				}

				View.TrackersTab.Visibility = Visibility.Visible;
				for (int trackerIndex = 0; trackerIndex < trackerMatches.Count; trackerIndex++)
				{
					ObservableCollection<TrackerData> trackers = View.TrackersGrid.ItemsSource as ObservableCollection<TrackerData>;
					Match trackerMatch = trackerMatches[trackerIndex];
					TrackerData tracker = new TrackerData();
					tracker.LastChecked = PaymentOption.ReplaceOrConcat(
						TitleTextExtensions.NormalizeTitle(trackerMatch.Groups[trackerRegex.GroupNumberFromName(MainWindow4.LoadCachedString(881668473))].Value),
						MainWindow4.DecodeString(1267225764), MainWindow4.LoadCachedString(881668478), 362, 340);
					tracker.Seeders = TitleTextExtensions.NormalizeTitle(trackerMatch.Groups[trackerRegex.GroupNumberFromName(MainWindow4.LoadCachedString(881668479))].Value);
					tracker.Leechers = TitleTextExtensions.NormalizeTitle(trackerMatch.Groups[trackerRegex.GroupNumberFromName(MainWindow4.LoadCachedString(881668482))].Value);
					tracker.Downloads = TitleTextExtensions.NormalizeTitle(trackerMatch.Groups[trackerRegex.GroupNumberFromName(MainWindow4.LoadCachedString(881668476))].Value);
					tracker.Tracker = TitleTextExtensions.NormalizeTitle(trackerMatch.Groups[trackerRegex.GroupNumberFromName(MainWindow4.LoadCachedString(881668477))].Value);
					// Two different groups decide the colour. The first group equal to its text
					// (lower-cased) gives Green; otherwise the second group equal to its text
					// gives Red; anything else gives Black.
					tracker.ForegroundColor =
						TitleTextExtensions.ToLowerSafe(TitleTextExtensions.NormalizeTitle(trackerMatch.Groups[trackerRegex.GroupNumberFromName(MainWindow4.LoadCachedString(881668466))].Value)) == MainWindow4.LoadCachedString(881668467)
							? Colors.Green
							: TitleTextExtensions.ToLowerSafe(TitleTextExtensions.NormalizeTitle(trackerMatch.Groups[trackerRegex.GroupNumberFromName(MainWindow4.DecodeString(1267225763))].Value)) == MainWindow4.DecodeString(1267225762)
								? Colors.Red
								: Colors.Black;
					trackers.Add(tracker);
				}

				// The special case applies only when the grid shows exactly one row. Two rows, or
				// one row with a different Tracker value, end parsing unchanged.
				if (View.TrackersGrid.Items == null || View.TrackersGrid.Items.Count != 1)
				{
					return;
				}

				if ((View.TrackersGrid.Items[0] as TrackerData).Tracker != MainWindow4.LoadCachedString(881668464))
				{
					return;
				}

				// That sole row has all five display fields overwritten with fixed texts.
				TrackerData onlyTracker = View.TrackersGrid.Items[0] as TrackerData;
				onlyTracker.Tracker = MainWindow4.LoadCachedString(881668465);
				onlyTracker.Downloads = MainWindow4.DecodeString(1267225761);
				onlyTracker.LastChecked = MainWindow4.LookupString(2046535928);
				onlyTracker.Leechers = MainWindow4.LoadCachedString(881668470);
				onlyTracker.Seeders = MainWindow4.DecodeString(1267225761);
			}
		}

		/// <summary>
		/// Holds the state for one comments window across page requests; the same instance's fields
		/// are passed back into each new post.
		/// </summary>
		private sealed class CommentParser
		{
			public TorrentData Torrent;
			/// <summary>
			/// Page number of the current request; multiplied by 20 below to tell whether the
			/// torrent has more comments than the pages fetched so far.
			/// </summary>
			public int PageIndex;
			public CommentsWindow View;
			/// <summary>
			/// Counts retries; it is passed along unchanged when the parser advances to the next
			/// page.
			/// </summary>
			public int Attempt;

			/// <summary>
			/// Mirrors ParseTorrent's failure and marker handling, then appends one CommentData per
			/// match and decides whether to request the next page.
			/// </summary>
			public void ParseComments(string page)
			{
				if (page == null)
				{
					if (Attempt < 2 && IntTextConverter.MatchText(Settings.Default.Anonymouse, MainWindow4.DecodeString(1267225636), 611, 591))
					{
						Attempt++;
						AppUtilities.PostTorrentCommentsDetailed(Torrent, PageIndex, View, Attempt);
						return;
					}
					View.Title = View.TorrentName + MainWindow4.LookupString(2046535935);
					return;
				}

				if (IntTextConverter.MatchText(page, MainWindow4.DecodeString(1267225767), 525, 547))
				{
					View.Title = View.TorrentName + MainWindow4.LoadCachedString(881668474);
					return;
				}

				Regex commentRegex = new Regex(MainApplication.CommentsRegex, RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
				MatchCollection commentMatches = commentRegex.Matches(page);
				// Taken before appending so the later comparison can tell whether this page added
				// anything.
				int countBefore = (View.CommentList.ItemsSource as ObservableCollection<CommentData>).Count;

				// An empty page is only an error if the torrent reports comments. It is then also
				// passed to ReportException, and the title gets a different suffix from the
				// no-comments case.
				if (commentMatches.Count <= 0)
				{
					if (Torrent.NumOfComments <= 0)
					{
						View.Title = View.TorrentName + MainWindow4.LoadCachedString(881668367);
						return;
					}
					AppUtilities.ReportException(null, MainWindow4.LoadCachedString(881668361));
					View.Title = View.TorrentName + MainWindow4.LoadCachedString(881668366);
					return;
				}

				for (int matchIndex = 0; matchIndex < commentMatches.Count; matchIndex++)
				{
					ObservableCollection<CommentData> comments = View.CommentList.ItemsSource as ObservableCollection<CommentData>;
					Match commentMatch = commentMatches[matchIndex];
					CommentData comment = new CommentData();
					comment.UserName = TitleTextExtensions.NormalizeTitle(commentMatch.Groups[commentRegex.GroupNumberFromName(MainWindow4.LoadCachedString(881668469))].Value);
					comment.Avatar = commentMatch.Groups[commentRegex.GroupNumberFromName(MainWindow4.LoadCachedString(881668362))].Value;
					// Location is normalised and stripped of tags first, then two replacements run
					// in order on the result.
					comment.Location = TitleTextExtensions.ReplaceText(
						TitleTextExtensions.ReplaceText(
							TitleTextExtensions.StripQualityTags(TitleTextExtensions.NormalizeTitle(commentMatch.Groups[commentRegex.GroupNumberFromName(MainWindow4.DecodeString(1267225787))].Value)),
							MainWindow4.DecodeString(1267225786), MainWindow4.LoadCachedString(881668363)),
						MainWindow4.DecodeString(1267225785), MainWindow4.LoadCachedString(881668505));
					comment.Status = TitleTextExtensions.StripQualityTags(TitleTextExtensions.NormalizeTitle(commentMatch.Groups[commentRegex.GroupNumberFromName(MainWindow4.LoadCachedString(881668497))].Value));
					comment.Reputation = TitleTextExtensions.NormalizeTitle(commentMatch.Groups[commentRegex.GroupNumberFromName(MainWindow4.LookupString(2046535934))].Value);
					// PostDate and Score are converted from the captured text; Avatar alone is
					// stored raw.
					comment.PostDate = AuthenticateClient.ParseDateTime(commentMatch.Groups[commentRegex.GroupNumberFromName(MainWindow4.LookupString(2046535905))].Value, 172, 149);
					comment.Score = TitleTextExtensions.ParseInt(commentMatch.Groups[commentRegex.GroupNumberFromName(MainWindow4.DecodeString(1267225784))].Value);
					comment.Comment = TitleTextExtensions.StripQualityTags(TitleTextExtensions.TrimText(commentMatch.Groups[commentRegex.GroupNumberFromName(MainWindow4.LoadCachedString(881668360))].Value));
					comments.Add(comment);
				}

				if ((View.CommentList.ItemsSource as ObservableCollection<CommentData>).Count != countBefore)
				{
					// Example: NumOfComments 45. PageIndex 1 gives 45 > 20, so page 2 is
					// requested; page 2 gives 45 > 40, so page 3 is requested; page 3 gives 45 >
					// 60, which is false, so fetching stops.
					if (Torrent.NumOfComments > PageIndex * 20)
					{
						PageIndex++;
						AppUtilities.PostTorrentCommentsAt(Torrent, PageIndex, View);
					}
					return;
				}

				if (Attempt < 2 && Settings.Default.Anonymouse == MainWindow4.DecodeString(1267225636))
				{
					Attempt++;
					AppUtilities.PostTorrentCommentsDetailed(Torrent, PageIndex, View, Attempt);
					return;
				}

				View.Title = View.TorrentName + MainWindow4.DecodeString(1267225783);
			}
		}

		private sealed partial class ActionRunner
		{
			public DateTime RunDate;
			public RoverSearch Search;
			/// <summary>
			/// Static, so a single pending action is shared by every ActionRunner instance.
			/// </summary>
			private static Action pendingAction;
		}
	}
}
