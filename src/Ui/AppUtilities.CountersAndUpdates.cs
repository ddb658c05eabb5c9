/*
 * Two UI helpers that read shared static state. The first tallies the rover list in
 * MainWindow5.rovers into queue, search-state and category counts, then writes each count as
 * labelled text into the main window. The second decides whether an update should be offered by
 * comparing the running product version with up to three latest-version values held by
 * MainApplication. Each label is built the same way: a looked-up prefix, the count formatted in
 * the current culture, and one shared suffix.
 */
using System.Globalization;
using System.Windows;
using TorrentRover;

namespace Ui {
	public static partial class AppUtilities {
		/// <summary>
		/// Recomputes every counter from scratch on each call and writes all of them to the main
		/// window, then reapplies the rover filter. It does nothing while a rovers file is being loaded
		/// or when the main window is not a MainWindow5.
		/// </summary>
		public static void RefreshCounters() {
			// Because of this return, the counters keep the text from the last completed call
			// until a later call runs after loading has ended.
			if(MainApplication.IsLoadingRovers) {
				return;
			}
			// The as cast yields null for any other window type, so the method stops before any
			// text is written or the filter runs.
			MainWindow5 window = Application.Current.MainWindow as MainWindow5;
			if(window == null) {
				return;
			}
			// Every rover adds one to total and one to either queued or idle, so queued plus idle
			// always equals total. The six search-state counts cover only rovers that have a
			// LastRoverSearch, so their sum can be below total. Each rover adds at most one to the
			// category counts.
			int total = 0, queued = 0, idle = 0;
			int finished = 0, waiting = 0, isNew = 0, current = 0, late = 0, other = 0;
			int categoryCount1 = 0, categoryCount2 = 0, categoryCount3 = 0, categoryCount4 = 0, categoryCount5 = 0, categoryCount6 = 0;
			int categoryCount7 = 0, categoryCount8 = 0, categoryCount9 = 0, categoryCount10 = 0, categoryCount11 = 0, categoryCount12 = 0;
			// With a null list, all counts stay zero, but every text is still written and the
			// filter is still reapplied.
			if(MainWindow5.rovers != null) {
				for(int i = 0; i < MainWindow5.rovers.Count; i++) {
					total++;
					var search = MainWindow5.rovers[i].LastRoverSearch;
					// A Queued rover counts as queued only while its last search is missing or
					// unfinished. For example, two Queued rovers, one with no search and one whose
					// search IsFinished, give queued 1 and idle 1.
					if(MainWindow5.rovers[i].Status == Statuses.Queued && (search == null || !search.IsFinished)) {
						queued++;
					} else {
						idle++;
					}
					if(search != null) {
						// The flags are tested in a fixed order and only the first true one
						// counts. A search that is both finished and late therefore adds only to
						// finished, and reordering these branches changes the totals.
						if(search.IsFinished) {
							finished++;
						} else if(search.IsWaiting) {
							waiting++;
						} else if(search.IsNew) {
							isNew++;
						} else if(search.IsCurrent) {
							current++;
						} else if(search.IsLate) {
							late++;
						} else {
							other++;
						}
					}
					// In this else-if chain only the first MatchText test that returns true is
					// counted. A category that passes none of the twelve tests is left out of
					// every category count.
					string category = MainWindow5.rovers[i].Category;
					if(IntTextConverter.MatchText(category, MainWindow4.LoadCachedString(881668371), 745, 709)) {
						categoryCount1++;
					} else if(IntTextConverter.MatchText(category, MainWindow4.DecodeString(1267225967), 807, 779)) {
						categoryCount2++;
					} else if(IntTextConverter.MatchText(category, MainWindow4.LookupString(2046535873), 97, 77)) {
						categoryCount3++;
					} else if(IntTextConverter.MatchText(category, MainWindow4.LoadCachedString(881668368), 870, 842)) {
						categoryCount4++;
					} else if(IntTextConverter.MatchText(category, MainWindow4.DecodeString(1267225966), 79, 99)) {
						categoryCount5++;
					} else if(IntTextConverter.MatchText(category, MainWindow4.LookupString(2046535872), 376, 340)) {
						categoryCount6++;
					} else if(IntTextConverter.MatchText(category, MainWindow4.LoadCachedString(881668493), 887, 859)) {
						categoryCount7++;
					} else if(IntTextConverter.MatchText(category, MainWindow4.DecodeString(1267225965), 701, 657)) {
						categoryCount8++;
					} else if(IntTextConverter.MatchText(category, MainWindow4.LookupString(2046535875), 202, 230)) {
						categoryCount9++;
					} else if(IntTextConverter.MatchText(category, MainWindow4.LoadCachedString(881668369), 117, 89)) {
						categoryCount10++;
					} else if(IntTextConverter.MatchText(category, MainWindow4.DecodeString(1267225964), 903, 939)) {
						categoryCount11++;
					} else if(IntTextConverter.MatchText(category, MainWindow4.LookupString(2046535874), 301, 257)) {
						categoryCount12++;
					}
				}
			}
			// All twenty-one texts share the same suffix and differ only in prefix and count.
			// Counts use CultureInfo.CurrentCulture, so their formatting follows the user's
			// locale.
			window.totalCountText.Text = MainWindow4.LookupString(2046535877) + total.ToString(CultureInfo.CurrentCulture) + MainWindow4.DecodeString(1267225768);
			window.queuedCountText.Text = MainWindow4.LookupString(2046535876) + queued.ToString(CultureInfo.CurrentCulture) + MainWindow4.DecodeString(1267225768);
			window.idleCountText.Text = MainWindow4.LookupString(2046535879) + idle.ToString(CultureInfo.CurrentCulture) + MainWindow4.DecodeString(1267225768);
			window.finishedCountText.Text = MainWindow4.LookupString(2046535878) + finished.ToString(CultureInfo.CurrentCulture) + MainWindow4.DecodeString(1267225768);
			window.waitingCountText.Text = MainWindow4.LookupString(2046535881) + waiting.ToString(CultureInfo.CurrentCulture) + MainWindow4.DecodeString(1267225768);
			window.newCountText.Text = MainWindow4.LookupString(2046535880) + isNew.ToString(CultureInfo.CurrentCulture) + MainWindow4.DecodeString(1267225768);
			window.currentCountText.Text = MainWindow4.LookupString(2046535883) + current.ToString(CultureInfo.CurrentCulture) + MainWindow4.DecodeString(1267225768);
			window.lateCountText.Text = MainWindow4.LookupString(2046535882) + late.ToString(CultureInfo.CurrentCulture) + MainWindow4.DecodeString(1267225768);
			window.otherCountText.Text = MainWindow4.LookupString(2046535885) + other.ToString(CultureInfo.CurrentCulture) + MainWindow4.DecodeString(1267225768);
			window.category1CountText.Text = MainWindow4.LookupString(2046535884) + categoryCount1.ToString(CultureInfo.CurrentCulture) + MainWindow4.DecodeString(1267225768);
			window.category2CountText.Text = MainWindow4.LookupString(2046535887) + categoryCount2.ToString(CultureInfo.CurrentCulture) + MainWindow4.DecodeString(1267225768);
			window.category3CountText.Text = MainWindow4.LookupString(2046535886) + categoryCount3.ToString(CultureInfo.CurrentCulture) + MainWindow4.DecodeString(1267225768);
			window.category4CountText.Text = MainWindow4.LookupString(2046535985) + categoryCount4.ToString(CultureInfo.CurrentCulture) + MainWindow4.DecodeString(1267225768);
			window.category5CountText.Text = MainWindow4.LookupString(2046535984) + categoryCount5.ToString(CultureInfo.CurrentCulture) + MainWindow4.DecodeString(1267225768);
			window.category6CountText.Text = MainWindow4.LookupString(2046535987) + categoryCount6.ToString(CultureInfo.CurrentCulture) + MainWindow4.DecodeString(1267225768);
			window.category7CountText.Text = MainWindow4.LookupString(2046535986) + categoryCount7.ToString(CultureInfo.CurrentCulture) + MainWindow4.DecodeString(1267225768);
			window.category8CountText.Text = MainWindow4.LookupString(2046535989) + categoryCount8.ToString(CultureInfo.CurrentCulture) + MainWindow4.DecodeString(1267225768);
			window.category9CountText.Text = MainWindow4.LookupString(2046535988) + categoryCount9.ToString(CultureInfo.CurrentCulture) + MainWindow4.DecodeString(1267225768);
			window.category10CountText.Text = MainWindow4.LookupString(2046535991) + categoryCount10.ToString(CultureInfo.CurrentCulture) + MainWindow4.DecodeString(1267225768);
			window.category11CountText.Text = MainWindow4.LookupString(2046535990) + categoryCount11.ToString(CultureInfo.CurrentCulture) + MainWindow4.DecodeString(1267225768);
			window.category12CountText.Text = MainWindow4.LookupString(2046535993) + categoryCount12.ToString(CultureInfo.CurrentCulture) + MainWindow4.DecodeString(1267225768);
			// The filter is reapplied only after every count text has been set, and only on calls
			// that passed both early returns.
			window.ApplyRoverFilter();
		}
		/// <summary>
		/// Returns true as soon as any enabled channel passes its version test; the checks run in
		/// order beta, stable, then the one keyed on the product name, and each compares against
		/// the product version.
		/// </summary>
		public static bool IsUpdateAvailable() {
			// Each channel test calls GetProductVersion again. Returning at the first newer result
			// means the later channels are not checked at all.
			if(TorrentRover.Properties.Settings.Default.CheckForBetaVersions) {
				if(IsVersionNewer(MainApplication.LatestBetaVersion, GetProductVersion())) {
					return true;
				}
			}
			if(TorrentRover.Properties.Settings.Default.CheckForStableVersions) {
				if(IsVersionNewer(MainApplication.LatestStableVersion, GetProductVersion())) {
					return true;
				}
			}
			// This third test does not depend on either setting; it runs whenever the product
			// name matches, even if both channels are switched off.
			if(IntTextConverter.MatchText(GetProductName(), MainWindow4.DecodeString(1267225788), 740, 714)) {
				// Here the edition's latest version is compared, not the beta or stable value.
				if(IsVersionNewer(MainApplication.LatestEditionVersion, GetProductVersion())) {
					return true;
				}
			}
			// False is reached when no enabled test finds a newer version, and also when both
			// settings are off and the product name does not match.
			return false;
		}
	}
}
